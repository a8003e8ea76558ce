/*
 * Shop screen over a list of ObjShop objects. Switch picks a shop by 1-based id or offers to
 * unlock it for gold. CreateObjList fills the grid with the shop's items, and clicking one shows
 * its description and prices. Refreshing the items is free once
 * GlobalDefine.OBJ_STORE_REFRESH_SPAN hours have passed since the last refresh and costs
 * refreshCost otherwise. Buy charges the money or gold price times the count and records the item
 * through DatabaseMgr.
 */
using dscore;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjShopUI : MonoBehaviour
{
    //当前商店
    public ObjShop currentShop;

    //商店列表
    public List<ObjShop> objShops;

    //物品面板
    [SerializeField]
    private Transform objListRoot;

    //物品预制件
    [SerializeField]
    private ObjUIGrid objGridPrefab;

    //选中特效
    [SerializeField]
    private SelectUIGrid SelectEffect;

    //信息面板
    [SerializeField]
    private Text objInfoText;

    [SerializeField]
    private Text refreshCDText;

    [SerializeField]
    private GameObject refreshBtn;

    [SerializeField]
    private GameObject refreshBtn_free;

    [SerializeField]
    private Text goldPriceText;

    [SerializeField]
    private Text moneyPriceText;

    //item当前的物品
    private ObjUIGrid currentGrid;

    public int refreshCost = 100;

    /// <summary>
    /// Locked shop waiting on the unlock dialog; ActivateShop works on it.
    /// </summary>
    private ObjShop tryToActivateShop;

    public void Update()
    {
        TimeSpan span = new TimeSpan(GlobalDefine.OBJ_STORE_REFRESH_SPAN, 0, 0);

        // Within the span the time left is shown: with a 4 hour span and a refresh 1:05:30 ago the
        // text reads 02:54:30, and the paid button replaces the free one.
        if (currentShop != null && System.DateTime.Now - currentShop.lastRefreshTime <= span)
        {
            TimeSpan spanLeft = span - (System.DateTime.Now - currentShop.lastRefreshTime);
            // Each part below 10 gets a leading zero, so 2 hours becomes 02 while 12 stays 12.
            refreshCDText.text = string.Format("{0}:{1}:{2}",
                (spanLeft.Hours > 9 ? string.Empty + spanLeft.Hours : "0" + spanLeft.Hours),
                (spanLeft.Minutes > 9 ? string.Empty + spanLeft.Minutes : "0" + spanLeft.Minutes),
                (spanLeft.Seconds > 9 ? string.Empty + spanLeft.Seconds : "0" + spanLeft.Seconds));
            refreshBtn.SetActive(true);
            refreshBtn_free.SetActive(false);
        }
        else
        {
            refreshCDText.text = "00:00:00";
            refreshBtn.SetActive(false);
            refreshBtn_free.SetActive(true);
        }
    }

    public void Switch(int id)
    {
        // objShops is taken from GameController.core when it is null.
        if (objShops == null)
        {
            objShops = GameController.core.objShopList;
        }
        var tryShop = objShops[id - 1];
        if (!tryShop.activate)
        {
            tryToActivateShop = tryShop;

            var content = "No." + tryShop.id +
                " market is locked, do you want to spend <color=red>"
                + tryShop.activateCost + "</color> diamonds to activate it?";
            Dialog.ShowConfirmCancelPane("Activate", content,
                () => { ActivateShop(); },
                () =>
                {
                    // Cancel shows the current shop's tab again, so the tabs match the shop still
                    // listed.
                    var panelGroup = GetComponentInChildren<UIPanelGroup>();
                    panelGroup.ShowPanel(currentShop.id - 1);
                }
                ,
                "OK",
                "Cancel");
            return;
        }

        currentShop = tryShop;
        CreateObjList();
    }

    public void ActivateShop()
    {
        BaseAsset baseAsset = new BaseAsset();
        baseAsset.gold = tryToActivateShop.activateCost;
        // Too little gold only switches back to the current shop's tab; nothing is charged or
        // stored.
        if (!GameController.core.gameResources.ResEnough(baseAsset))
        {
            var panelGroup = GetComponentInChildren<UIPanelGroup>();
            panelGroup.ShowPanel(currentShop.id - 1);
            return;
        }

        // Gold is spent first, then the unlock is written to the database and applied in memory,
        // and Switch runs again so the now open shop passes its lock check and gets its list.
        GameController.core.gameResources.Expend(baseAsset);

        dscore.DatabaseMgr.ActivateObjShop(tryToActivateShop.id);
        tryToActivateShop.activate = true;
        tryToActivateShop.Init();
        Switch(tryToActivateShop.id);
    }

    //刷新物品描述
    public void RefreshUI()
    {
        var obj = currentGrid.target;
        objInfoText.text = obj.ToDescribe();
        // Totals are price times count: price_g 20 with num 3 shows total：60.
        goldPriceText.text = "price：" + obj.price_g + "    total：" + obj.price_g * obj.num;
        moneyPriceText.text = "price：" + obj.price_m + "    total：" + obj.price_m * obj.num;
    }

    public void CreateObjList()
    {
        SelectEffect.Hide();
        var objs = objListRoot.GetComponentsInChildren<ObjUIGrid>();
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].Remove();
        }

        for (int i = 0; i < currentShop.ObjList.Count; i++)
        {
            //当前购物物品列表
            ObjUIGrid grid = Instantiate(objGridPrefab);
            grid.Init(currentShop.ObjList[i], objListRoot, Vector3.one);
            grid.onClick += item_onClick;
        }

        // Clicking the first grid goes through item_onClick, which sets the currentGrid that
        // RefreshUI and Buy read.
        Invoke("SelectDefaultObj", 0.25f);
    }

    private void SelectDefaultObj()
    {
        if (objListRoot.childCount == 0) return;
        ObjUIGrid obj = objListRoot.GetChild(0).GetComponent<ObjUIGrid>();
        if (obj != null)
        {
            obj.OnClick();
        }
    }

    private void item_onClick(ObjUIGrid obj)
    {
        currentGrid = obj;
        SelectEffect.Show(obj.transform);
        RefreshUI();
    }

    public void RefreshList()
    {
        // Past the span the refresh is free; within it refreshCost is checked and charged, and a
        // shortfall returns without rebuilding the list.
        if (System.DateTime.Now - currentShop.lastRefreshTime > new TimeSpan(GlobalDefine.OBJ_STORE_REFRESH_SPAN, 0, 0))
        {
            currentShop.RefreshList(true);
        }
        else
        {
            BaseAsset baseAsset = new BaseAsset(0, 0, 0, 0, refreshCost);
            if (!GameController.core.gameResources.ResEnough(baseAsset))
            {
                return;
            }
            GameController.core.gameResources.Expend(baseAsset);
            currentShop.RefreshList(false);
        }
        CreateObjList();
    }

    public void Save()
    {
        for (int i = 0; i < objShops.Count; i++)
        {
            objShops[i].Save();
        }
    }

    public void Buy(bool isMoney)
    {
        var obj = currentGrid.target;
        BaseAsset cost;
        cost = new BaseAsset();
        if (isMoney)
        {
            cost.money = obj.price_m;
        }
        else
        {
            cost.gold = obj.price_g;
        }
        // The chosen price is multiplied by the count: price_m 50 with num 2 costs 100 money.
        cost *= obj.num;
        // Without enough of the chosen currency the purchase stops with nothing charged or shown.
        if (!GameController.core.gameResources.ResEnough(cost))
        {
            return;
        }

        GameController.core.gameResources.Expend(cost);
        dscore.DatabaseMgr.AddObject(obj.id, obj.num);

        // After paying, the item leaves the shop's list, the shop is saved and its grid removed;
        // the first remaining grid is selected a quarter second later.
        currentShop.ObjList.Remove(currentGrid.target);
        currentShop.Save();
        SelectEffect.Hide();
        currentGrid.Remove();
        Invoke("SelectDefaultObj", 0.25f);
        Dialog.ShowMessagePane("Purchase", "purchase succeeded,get：" + obj._name + "x" + obj.num);
    }
}
