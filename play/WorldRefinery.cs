// The refinery (panel 11): the resource market, a buy side and a sell side, each a ResShop with a
// ResUILabel for oil, iron and rare whose isSell agrees with its shop's.
using UnityEngine;
using static Layout;

public static partial class WorldUI
{
    static partial void LayRefinery(UIWorldMgr group)
    {
        BaseUIPanel panel = Panel<BaseUIPanel>(group.transform, "RefineryPanel", 11);
        Text(panel.transform, "Title", "Refinery");
        ResShop(panel.transform, "Buy", false);
        ResShop(panel.transform, "Sell", true);
        group.panels.Add(panel);
    }

    static void ResShop(Transform parent, string name, bool isSell)
    {
        ResShop shop = Add<ResShop>(parent, name);
        shop.isSell = isSell;
        ResUILabel[] labels = new ResUILabel[3];
        for (int i = 0; i < 3; i++)
        {
            ResUILabel label = labels[i] = Add<ResUILabel>(shop.transform, ((ResType)(i + 1)).ToString());
            label.resKind = (ResType)(i + 1);
            label.isSell = isSell;
            Set(label, "nameText", Text(label.transform, "Name"), "numText", Text(label.transform, "Num"), "priceText", Text(label.transform, "Price"));
        }
        Set(shop, "resLabels", labels, "totalPriceText", Text(shop.transform, "Total", "0"));
        Button(shop.transform, name);
        Button(shop.transform, "Clear");
    }
}
