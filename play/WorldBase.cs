// The base's panels of the World: army setup (2), commanders (3), research centre (4),
// enhancement (5), unit production (6) and the backpack (8), with their list entry prefabs.
using UnityEngine;
using static Layout;

public static partial class WorldUI
{
    static partial void LayResearch(UIWorldMgr group)
    {
        UI_RD_Center rd = Panel<UI_RD_Center>(group.transform, "UI_RD_Center", 4);
        Transform t = rd.transform;
        Transform prefabs = Prefabs(t);
        CharacterGrid grid = Add<CharacterGrid>(prefabs, "CharacterGrid");
        grid.icon = Image(grid.transform, "Icon");
        Set(grid, "nameText", Text(grid.transform, "Name"), "levelText", Text(grid.transform, "Level"));
        rd.characterGridPrefab = grid;
        rd.expendObjGridPrefab = ObjGrid(prefabs);
        rd.gridListRoot = Go("Units", t).transform;
        rd.selectEffect = Add<SelectUIGrid>(t, "Selected");
        rd.selectEffect.gameObject.SetActive(false);
        rd.currentInfo = Info(t, "Now");
        rd.nextInfo = Info(t, "Next");
        Transform p = Go("Unit", t).transform;
        rd.properties = new UI_RD_Center.CMProperties
        {
            name = Text(p, "Name"), lv = Text(p, "Level"), hp = Text(p, "Hp"), defense = Text(p, "Defence"),
            attack = Text(p, "Attack"), attackDis = Text(p, "Range"), moveSpeed = Text(p, "Speed"),
            attackSpeed = Text(p, "AttackRate"), people = Text(p, "People"), oil = Text(p, "Oil"), CD = Text(p, "CD")
        };
        rd.intro = Text(p, "Intro");
        rd.activateState = Text(p, "State");
        rd.characterTrait = Text(p, "Trait");
        rd.tipsObj = Text(t, "Tips", "Activate the unit to produce it").gameObject;
        rd.expendObjListRoot = Go("Items", t).transform;
        Set(rd, "expendText", Text(t, "Cost"), "charImage", Image(p, "Icon"),
            "activate_upgrade_But", Button(t, "Upgrade", rd.UpgradeCharacter));
        group.panels.Add(rd);
    }

    static UI_RD_Center.InfoLabel Info(Transform parent, string name)
    {
        Transform t = Go(name, parent).transform;
        return new UI_RD_Center.InfoLabel
        {
            level = Text(t, "Level"), damage = Text(t, "Attack"), hp = Text(t, "Hp"),
            attackRate = Text(t, "AttackRate"), defence = Text(t, "Defence"), attackDis = Text(t, "Range")
        };
    }

    static ObjUIGrid ObjGrid(Transform prefabs)
    {
        ObjUIGrid grid = Add<ObjUIGrid>(prefabs, "ObjUIGrid");
        return Set(grid, "icon", Image(grid.transform, "Props"), "nameText", Text(grid.transform, "Name"), "numText", Text(grid.transform, "Num"));
    }
}
