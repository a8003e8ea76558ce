using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MarketTests
{
    static int Stock(int id)
    {
        return (int)Session.Query(Application.persistentDataPath, "PlayerData", "select num from Object where id = " + id)[0][0];
    }

    [Fact]
    public void BuyingAnItemPaysForItStocksItAndTakesItOffTheShop()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            Session.Do("call UIWorldMgr OnStoreBtnClick", "run 30");
            List<DSObject> list = GameController.core.objShopList[0].ObjList;
            int n = list.FindIndex(o => o.price_g * o.num <= 100), count = list.Count;
            DSObject item = list[n];
            int stock = Stock(item.id);
            Session.Do("call ObjUIGrid#" + (n + 1) + " OnClick", "call ObjShopUI Buy false", "run 30");
            Assert.Contains("get：" + item._name + "x20", Session.Show("Dialog"));
            Assert.Equal(300 - item.price_g * 20, GameController.core.gameResources.baseAsset.gold);
            Assert.Equal(stock + 20, Stock(item.id));
            Assert.Equal(count - 1, list.Count);
            Assert.Equal(count - 1, ((string)Session.Query(Application.persistentDataPath, "PlayerData", "select currentList from ObjShop where id = 1")[0][0]).Split(':').Length - 1);
            Session.Do("call Dialog OK", "call UIPanelGroup#2 ShowPanel 1", "call Dialog OK", "run 30", "call ObjShopUI RefreshList", "call ObjShopUI RefreshList");
            Session.Do("run 1");
            Assert.Equal(2, Object.FindObjectOfType<ObjShopUI>().currentShop.id);
            Assert.Contains("RefreshCD: 03:59:", Session.Show("ObjShopUI"));
            Assert.Equal(100 - item.price_g * 20, GameController.core.gameResources.baseAsset.gold);
            Session.Quit();
        });
    }
}
