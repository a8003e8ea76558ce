/*
 * In-app purchase screen. Start lists each product from the purchase manager, one label per frame,
 * and listens for the dscore reqPurchase event, which hands the product's sku to Billing.Purchase
 * with this GameObject. purchaseSucceeded and purchaseFailed pass the product id or error text on
 * as onPurchaseSucceeded and onPurchaseFailed events.
 */
using dscore;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    //内购物品预制件
    [SerializeField]
    private ProductUILabel productPrefab;

    [SerializeField]
    private Transform listRoot;

    // Use this for initialization
    private void Start()
    {
        EventModule.registerIn("reqPurchase", this, "reqPurchase");
        StartCoroutine(CreateProductList());
    }

    private IEnumerator CreateProductList()
    {
        var purchaseList = GameController.core.purchaseMgr.getPurchaseList();

        foreach (var p in purchaseList)
        {
            ProductUILabel label = Instantiate(productPrefab, listRoot);
            label.Init(p.sku, p.name, p.price, p.count, p.rate);
            yield return new WaitForEndOfFrame();
        }
    }

    private void reqPurchase(string sku)
    {
        Billing.Purchase(gameObject, sku);
    }

    public void purchaseSucceeded(string productId)
    {
        EventModule.fireOut("onPurchaseSucceeded", productId);
    }

    public void purchaseFailed(string err)
    {
        EventModule.fireOut("onPurchaseFailed", err);
    }

    void OnDestroy()
    {
        // Undoes the reqPurchase registration made in Start.
        EventModule.deregisterIn(this);
    }
}
