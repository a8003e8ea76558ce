/*
 * Loads the product catalog from the "Purchase" table of the MainData database and connects
 * purchase requests to another module through named events. init must run first: it fills the
 * list, registers the purchase handler and the result callbacks, then asks for the inventory of
 * every loaded sku. A success credits the product's count as gold, shows a dialog and fires
 * outward and analytics events. onDestroy deregisters the handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace dscore
{
    public class PurchaseMgr
    {
        public class Product
        {
            public string sku;
            public string name;
            public float price;
            public int count;
            public float rate;
        }

        private List<Product> purchaseList = new List<Product>();

        public PurchaseMgr()
        {
        }

        public void init()
        {
            DatabaseMgr.open("MainData");
            List<Dictionary<string, object>> tmpList = DatabaseMgr.queryFullTable("Purchase");
            for (int i = 0; i < tmpList.Count; i++)
            {
                Dictionary<string, object> dict = tmpList[i];
                Product product = new Product();
                product.sku = dict["sku"].ToString();
                product.name = dict["name"].ToString();
                // Parse throws on a non-numeric column value, which stops init before any event is
                // registered.
                product.count = int.Parse(dict["count"].ToString());
                product.price = float.Parse(dict["price"].ToString());
                product.rate = float.Parse(dict["rate"].ToString());
                purchaseList.Add(product);
            }


            // The last argument names the method on this object to call, so it must match the
            // method name exactly.
            EventModule.registerIn("purchase", this, "purchase");

            EventModule.registerOut("onPurchaseSucceeded", this, "onPurchaseSucceeded");
            EventModule.registerOut("onPurchaseFailed", this, "onPurchaseFailed");

            List<string> skuList = new List<string>();
            for (int i = 0; i < purchaseList.Count; i++)
            {
                skuList.Add(purchaseList[i].sku);
            }
            EventModule.fireIn("reqQueryInventory", skuList);
        }

        public void purchase(string sku)
        {
            EventModule.fireIn("reqPurchase", sku);
        }

        public void onPurchaseSucceeded(string sku)
        {
            //标记用户购买，存本地
            Debug.Log("on purchase succeeded " + sku);

            // For an sku not in the list, getPurchase returns null and the following steps throw.
            Product product = getPurchase(sku);

            BaseAsset baseAsset;
            baseAsset = new BaseAsset();
            // The product's count is credited as gold, so a row with count 100 adds 100 gold.
            baseAsset.gold = product.count;
            DatabaseMgr.AddBaseAsset(baseAsset);

            Dialog.ShowMessagePane("Purchase succeeded", "purchase succeeded ,get diamond：" + baseAsset.gold);

            EventModule.fireOut("purchaseSucceeded", product);

            EventModule.fireIn("analyticsPurchaseSucceeded", product.sku, product.price);
        }

        public void onPurchaseFailed(string err)
        {
            Dialog.ShowMessagePane("Purchase Failed", err);

            EventModule.fireOut("purchaseFailed", err);
        }


        public List<Product> getPurchaseList()
        {
            return purchaseList;
        }
        public Product getPurchase(string sku)
        {
            // A linear search that returns the first match, or null when none matches. With
            // duplicate skus, the first one loaded wins.
            return purchaseList.Find((Product p) =>
            {
                return p.sku.Equals(sku);
            });
        }

        public void onDestroy()
        {
            // 注销事件
            EventModule.deregisterIn(this);
            EventModule.deregisterOut(this);
        }
    }
}
