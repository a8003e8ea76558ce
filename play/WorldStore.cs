// The store (panel 7): the item market (ObjShopUI, its three shop tabs a child UIPanelGroup whose
// panel i shows shop i + 1), the exchange of diamonds into money (UIExchangeMoney) and the diamond
// store (PurchaseManager), side by side.
using UnityEngine;
using UnityEngine.UI;
using static Layout;

public static partial class WorldUI
{
    /// <summary>
    /// Lays out panel 7 with three parts under one BaseUIPanel, so they are shown and hidden
    /// together.
    /// </summary>
    static partial void LayStore(UIWorldMgr group)
    {
        BaseUIPanel panel = Panel<BaseUIPanel>(group.transform, "StorePanel", 7);
        Text(panel.transform, "Title", "Store");

        ObjShopUI shop = Add<ObjShopUI>(panel.transform, "ObjShopUI");
        Transform t = shop.transform;
        UIPanelGroup tabs = Add<UIPanelGroup>(t, "Tabs");
        for (int i = 0; i < 3; i++)
        {
            // Copies the loop counter into a fresh local so each lambda captures its own value.
            // Capturing i directly would make every tab call Switch(4), because i is 3 when the
            // loop ends.
            int id = i + 1;
            // Tab panel ids run 0 to 2, while the shop ids they switch to run 1 to 3.
            BaseUIPanel tab = Panel<BaseUIPanel>(tabs.transform, "Market" + id, i);
            Text(tab.transform, "Title", "Market No." + id);
            tab.onPanelShow.AddListener(() => shop.Switch(id));
            tabs.panels.Add(tab);
            // Tab buttons go under the group, not under the tab panels, so they stay visible when
            // a tab is hidden. No listener is wired here.
            Button(tabs.transform, "Tab" + id);
        }
        // The item grid exists once under Prefabs and reaches the shop as objGridPrefab.
        ObjUIGrid grid = Add<ObjUIGrid>(Prefabs(t), "ObjUIGrid");
        Set(grid, "icon", Image(grid.transform, "Props"), "nameText", Text(grid.transform, "Name"), "numText", Text(grid.transform, "Num"));
        // The selection marker starts hidden.
        SelectUIGrid selected = Add<SelectUIGrid>(t, "Selected");
        selected.gameObject.SetActive(false);
        Set(shop,
            "objListRoot", Go("Objects", t).transform,
            "objGridPrefab", grid,
            "SelectEffect", selected,
            "objInfoText", Text(t, "Info"),
            "refreshCDText", Text(t, "RefreshCD"),
            "refreshBtn", Button(t, "Refresh 100 diamonds").gameObject,
            "refreshBtn_free", Button(t, "Refresh free").gameObject,
            "goldPriceText", Text(t, "DiamondPrice"),
            "moneyPriceText", Text(t, "MoneyPrice"));
        Button(t, "Buy with money");
        Button(t, "Buy with diamonds");

        // Both counters start with the text "0". The +1, -1 and Exchange buttons get no listeners
        // here.
        UIExchangeMoney exchange = Add<UIExchangeMoney>(panel.transform, "UIExchangeMoney");
        Set(exchange, "diamondText", Text(exchange.transform, "Diamonds", "0"), "moneyText", Text(exchange.transform, "Money", "0"));
        Button(exchange.transform, "+1");
        Button(exchange.transform, "-1");
        Button(exchange.transform, "Exchange");

        PurchaseManager purchase = Add<PurchaseManager>(panel.transform, "PurchaseManager");
        ProductUILabel product = Add<ProductUILabel>(Prefabs(purchase.transform), "ProductUILabel");
        Set(product, "priceText", Text(product.transform, "Price"), "numText", Text(product.transform, "Count"));
        Set(purchase, "productPrefab", product, "listRoot", Go("Products", purchase.transform).transform);

        group.panels.Add(panel);
    }
}
