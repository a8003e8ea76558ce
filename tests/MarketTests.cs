/*
 * Exercises the shops through typed UI calls: item purchase and refresh, the refinery's resource
 * sale and purchase, diamond exchange, daily rewards and paid products. After each, it checks the
 * assets, the saved stock and the shown text. BaseAsset values are compared as a before-value plus
 * an expected difference, so only the change is fixed. Stock reads an object's saved count
 * straight from the running session's database.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MarketTests
{
    /// <summary>
    /// Depends on Application.persistentDataPath, so it works only inside Session.Run after Start
    /// has set it. It throws if the object has no row.
    /// </summary>
    static int Stock(int id)
    {
        return (int)Session.Query(Application.persistentDataPath, "PlayerData", "select num from Object where id = @p0", id)[0][0];
    }

    [Fact]
    public void BuyingAnItemPaysForItStocksItAndTakesItOffTheShop()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            Session.Do("call UIWorldMgr OnStoreBtnClick", "run 30");
            List<DSObject> list = GameController.core.objShopList[0].ObjList;
            // The first item whose total gold price is at most 100 is picked. Its grid is n + 1,
            // matching ObjUIGrid numbering from 1 for index 0.
            int n = list.FindIndex(o => o.price_g * o.num <= 100), count = list.Count;
            DSObject item = list[n];
            int stock = Stock(item.id);
            // Buy false pays in gold. The dialog reports 20 units, gold drops from 300 by 20 times
            // the unit price, and the saved stock rises by 20.
            Session.Do("call ObjUIGrid#" + (n + 1) + " OnClick", "call ObjShopUI Buy false", "run 30");
            Assert.Contains("get：" + item._name + "x20", Session.Show("Dialog"));
            Assert.Equal(300 - item.price_g * 20, GameController.core.gameResources.baseAsset.gold);
            Assert.Equal(stock + 20, Stock(item.id));
            Assert.Equal(count - 1, list.Count);
            // currentList is saved as text with one ':' per remaining item, so Split(':').Length -
            // 1 counts them.
            Assert.Equal(count - 1, ((string)Session.Query(Application.persistentDataPath, "PlayerData", "select currentList from ObjShop where id = 1")[0][0]).Split(':').Length - 1);
            // Switching to shop 2 and refreshing costs 200 more gold, and the refresh cooldown
            // starts just under four hours.
            Session.Do("call Dialog OK", "call UIPanelGroup#2 ShowPanel 1", "call Dialog OK", "run 30", "call ObjShopUI RefreshList", "call ObjShopUI RefreshList", "run 1");
            Assert.Equal(2, Object.FindObjectOfType<ObjShopUI>().currentShop.id);
            Assert.Contains("RefreshCD: 03:59:", Session.Show("ObjShopUI"));
            Assert.Equal(100 - item.price_g * 20, GameController.core.gameResources.baseAsset.gold);
            Session.Quit();
        });
    }

    [Fact]
    public void TheRefinerySellsAndBuysResourcesAtTheListedPrices()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            GameController.core.account.level = 5;
            // Level 5 opens the refinery. Twenty units on label 5 at the iron price of 1.5 per kg
            // give the sell total of 30, and ten units on label 1 give a buy total of 20.
            Session.Do("call UIWorldMgr OnRefineryBtnClick", "run 5", "call ResUILabel#5 SetNum 20", "call ResShop#2 OnValueChanged", "call ResUILabel#1 SetNum 10", "call ResShop#1 OnValueChanged");
            string shown = Session.Show("UIWorldMgr");
            Assert.Contains("Sell/Iron/Price: 1.5/kg", shown);
            Assert.Contains("Sell/Total: Total：30", shown);
            Assert.Contains("Buy/Total: Total：20", shown);
            BaseAsset before = GameController.core.gameResources.baseAsset;
            Session.Do("call ResShop#2 BuyAndSell", "call Dialog OK", "call ResShop#1 BuyAndSell");
            // The net change is +10 of the bought resource, -20 of the sold one and +10 money,
            // which is the 30 earned less the 20 paid.
            Assert.Equal(before + new BaseAsset(10, -20, 0, 10, 0), GameController.core.gameResources.baseAsset);
            // ClearAll resets the buy side, so its total returns to 0 after a quantity was set.
            Session.Do("call ResUILabel#3 SetNum 5", "call ResShop#1 ClearAll");
            Assert.Contains("Buy/Total: Total：0", Session.Show("UIWorldMgr"));
            Session.Quit();
        });
    }

    [Fact]
    public void ExchangeTurnsTheChosenDiamondsIntoMoney()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            BaseAsset before = GameController.core.gameResources.baseAsset;
            // AddDiamond is given -1 before 3, and the panel then shows 300 money. The expected
            // change has +300 in the money field and -3 in the last field.
            Session.Do("call UIWorldMgr OnStoreBtnClick", "run 30", "call UIExchangeMoney AddDiamond -1", "call UIExchangeMoney AddDiamond 3");
            Assert.Contains("UIExchangeMoney/Money: 300", Session.Show("UIExchangeMoney"));
            Session.Do("call UIExchangeMoney Exchange");
            Assert.Contains("Get money：300", Session.Show("Dialog"));
            Assert.Equal(before + new BaseAsset(0, 0, 0, 300, -3), GameController.core.gameResources.baseAsset);
            Session.Quit();
        });
    }

    [Fact]
    public void DailyRewardsGiveOneRowADayAndStartAgainAfterTheLastDay()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Session.Do("run 40");
            BaseAsset before = GameController.core.gameResources.baseAsset;
            // Take is called twice on the first day, but the assets grow by only one row's
            // rewards.
            Session.Do("call UIDailyRewardPanel Take", "call UIDailyRewardPanel Take");
            Assert.Equal(before + new BaseAsset(300, 300, 50, 1000, 0), GameController.core.gameResources.baseAsset);
            Session.Quit();
        });
        Assert.Equal("1", Session.Query(dir, "PlayerData", "select state from NewbieAward where _index = 1")[0][0]);
        // Yesterday's date is written in invariant-culture form. Marking every newbie row and
        // daily rows 1 to 6 as taken then puts the panel at Day 7.
        string yesterday = System.DateTime.Now.AddDays(-1).ToString(System.Globalization.CultureInfo.InvariantCulture);
        Session.Query(dir, "PlayerData", "update NewbieAward set state = '1', day = @p0", yesterday);
        Session.Query(dir, "PlayerData", "update DailyAward set state = '1', day = @p0 where _index < 7", yesterday);
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Session.Do("run 40");
            Assert.Contains("Describe: Day 7", Session.Show("UIDailyRewardPanel"));
            int gold = GameController.core.gameResources.baseAsset.gold;
            Session.Do("call UIDailyRewardPanel Take");
            Assert.Equal(gold + 30, GameController.core.gameResources.baseAsset.gold);
            Session.Quit();
        });
        // Once the seventh day is taken, no DailyAward row is left marked '1', so the cycle starts
        // over.
        Assert.Empty(Session.Query(dir, "PlayerData", "select * from DailyAward where state = '1'"));
    }

    [Fact]
    public void APaidPurchaseAddsTheProductsDiamonds()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            // Billing.paid makes the purchase succeed. Product 2 adds 330 diamonds to the 300 at
            // start, reaching 630.
            Billing.paid = true;
            Session.Do("call UIWorldMgr OnStoreBtnClick", "run 30", "call ProductUILabel#2 Purchase", "run 5");
            Assert.Contains("get diamond：330", Session.Show("Dialog"));
            Assert.Equal(630, GameController.core.gameResources.baseAsset.gold);
            Assert.Contains("TalkingData: purchase diamond_330 x1", Session.Output);
            Session.Quit();
        });
    }

    [Fact]
    public void RefusalsChangeNothing()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            GameController.core.account.level = 5;
            Session.Do("call UIWorldMgr OnStoreBtnClick", "run 30");
            BaseAsset before = GameController.core.gameResources.baseAsset;
            List<DSObject> list = GameController.core.objShopList[0].ObjList;
            // An item costing more than 5000 money in total is chosen, so Buy true is refused.
            int n = list.FindIndex(o => o.price_m * o.num > 5000), count = list.Count;
            Session.Do("call ObjUIGrid#" + (n + 1) + " OnClick", "call ObjShopUI Buy true");
            Assert.Contains("Title: Not Enough", Session.Show("Dialog"));
            // Cancelling the switch to shop 2 keeps shop 1 and its list. Without Billing.paid, the
            // product purchase fails.
            Session.Do("call Dialog OK", "call UIPanelGroup#2 ShowPanel 2", "call Dialog Cancel", "run 1");
            Assert.Equal(1, Object.FindObjectOfType<ObjShopUI>().currentShop.id);
            Assert.Contains("Market1/Title", Session.Show("UIPanelGroup#2"));
            Assert.Equal(count, list.Count);
            Session.Do("call ProductUILabel#1 Purchase", "run 2");
            Assert.Contains("Title: Purchase Failed", Session.Show("Dialog"));
            // Exchanging after AddDiamond 301 brings up a dialog showing Diamond x1.
            Session.Do("call UIExchangeMoney AddDiamond 301", "call UIExchangeMoney Exchange");
            Assert.Contains("Diamond x1", Session.Show("Dialog"));

            Session.Do("call UIWorldMgr OnRefineryBtnClick", "run 5", "call ResUILabel#5 SetNum 5000", "call ResShop#2 OnValueChanged", "call ResShop#2 BuyAndSell");
            Assert.Contains("Title: Not Enough", Session.Show("Dialog"));
            // After the refused 5000, a sale of 20 goes through and clears the quantity, so the
            // repeat asks for one. The only change left is -20 of the sold resource and +30 money.
            Session.Do("call Dialog OK", "call ResUILabel#5 SetNum 20", "call ResShop#2 OnValueChanged", "call ResShop#2 BuyAndSell", "call Dialog OK", "call ResShop#2 BuyAndSell");
            Assert.Contains("Please input the quantity", Session.Show("Dialog"));
            Assert.Equal(before + new BaseAsset(0, -20, 0, 30, 0), GameController.core.gameResources.baseAsset);
            Session.Quit();
        });
    }
}
