// The base's panels of the World: army setup (2), commanders (3), research centre (4),
// enhancement (5), unit production (6) and the backpack (8), with their list entry prefabs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using static Layout;

public static partial class WorldUI
{
    static partial void LayArmy(UIWorldMgr group)
    {
        // Army setup is panel 2. Its battle and rest lists start empty.
        UIArmySettingPanel army = Panel<UIArmySettingPanel>(group.transform, "UIArmySettingPanel", 2);
        Transform t = army.transform;
        Transform prefabs = Prefabs(t);
        // The battle and rest templates differ only in their button: "ToRest" for a unit in battle
        // and "ToBattle" for one at rest.
        Set(army, "_name", Text(t, "Name"), "lvText", Text(t, "Level"), "comImage", Image(t, "Commander"),
            "skillGridPrefab", SkillGridPrefab(prefabs), "skillListRoot", Go("Skills", t).transform,
            "battlePrefab", UnitLabel(prefabs, "BattleUnit", true), "restPrefab", UnitLabel(prefabs, "RestUnit", false),
            "battleListRoot", Go("Battle", t).transform, "restListRoot", Go("Rest", t).transform,
            "battleList", new List<CharacterUILabel_2>(), "restList", new List<CharacterUILabel_2>());
        // These four buttons are created but not wired to fields here.
        Button(t, "Previous");
        Button(t, "Next");
        Button(t, "Save");
        Button(t, "Select");
        group.panels.Add(army);
    }

    static partial void LayCommanders(UIWorldMgr group)
    {
        UICommanderPanel panel = Panel<UICommanderPanel>(group.transform, "UICommanderPanel", 3);
        // The panel carries the "CommanderUIPanel" tag.
        panel.gameObject.tag = "CommanderUIPanel";
        Transform t = panel.transform;
        Transform prefabs = Prefabs(t);
        CommanderUILabel label = Add<CommanderUILabel>(prefabs, "CommanderUILabel");
        // iconPos is the label's own transform.
        label.iconPos = label.transform;
        label.icon = Image(label.transform, "Icon");
        label.grid = Image(label.transform, "Grid");
        // Set returns the label it filled, so the label can be assigned as the prefab in the same
        // statement.
        panel.labelPrefab = Set(label, "_name", Text(label.transform, "Name"), "level", Text(label.transform, "Level"), "des", Text(label.transform, "Des"));
        // Each panel calls SkillGridPrefab and ObjGrid itself, so it gets its own templates under
        // its own Prefabs.
        panel.skillGridPrefab = SkillGridPrefab(prefabs);
        panel.expendObjGridPrefab = ObjGrid(prefabs);
        panel.labelListRoot = Go("Commanders", t).transform;
        panel.expendObjListRoot = Go("Items", t).transform;
        panel.skillListRoot = Go("Skills", t).transform;
        Set(panel, "desText", Text(t, "Des"), "expendText", Text(t, "Cost"), "skillText", Text(t, "Skill"),
            "activate_upgrade_But", Button(t, "Upgrade"));
        Button(t, "UpgradeSkill");
        group.panels.Add(panel);
    }

    /// <summary>
    /// inBattle picks the button: true gives "ToRest", false gives "ToBattle".
    /// </summary>
    static CharacterUILabel_2 UnitLabel(Transform prefabs, string name, bool inBattle)
    {
        CharacterUILabel_2 label = Add<CharacterUILabel_2>(prefabs, name);
        label.icon = Image(label.transform, "Icon");
        label.imageMat = new Material();
        label.button = inBattle ? Button(label.transform, "ToRest") : Button(label.transform, "ToBattle");
        return Set(label, "infoText", Text(label.transform, "Info"), "numText", Text(label.transform, "Num"));
    }

    static SkillGrid SkillGridPrefab(Transform prefabs)
    {
        SkillGrid grid = Add<SkillGrid>(prefabs, "SkillGrid");
        return Set(grid, "icon", Image(grid.transform, "Icon"), "nameText", Text(grid.transform, "Name"), "levelText", Text(grid.transform, "Level"));
    }

    static partial void LayResearch(UIWorldMgr group)
    {
        // The research centre is panel 4.
        UI_RD_Center rd = Panel<UI_RD_Center>(group.transform, "UI_RD_Center", 4);
        Transform t = rd.transform;
        Transform prefabs = Prefabs(t);
        CharacterGrid grid = Add<CharacterGrid>(prefabs, "CharacterGrid");
        grid.icon = Image(grid.transform, "Icon");
        Set(grid, "nameText", Text(grid.transform, "Name"), "levelText", Text(grid.transform, "Level"));
        rd.characterGridPrefab = grid;
        rd.expendObjGridPrefab = ObjGrid(prefabs);
        rd.gridListRoot = Go("Units", t).transform;
        // The selection marker starts hidden.
        rd.selectEffect = Add<SelectUIGrid>(t, "Selected");
        rd.selectEffect.gameObject.SetActive(false);
        // currentInfo and nextInfo are built from identical sets of texts under "Now" and "Next".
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
        // The tip is a Text whose GameObject is stored, not the Text itself.
        rd.tipsObj = Text(t, "Tips", "Activate the unit to produce it").gameObject;
        rd.expendObjListRoot = Go("Items", t).transform;
        Set(rd, "expendText", Text(t, "Cost"), "charImage", Image(p, "Icon"),
            "activate_upgrade_But", Button(t, "Upgrade"));
        group.panels.Add(rd);
    }

    static partial void LayEquipment(UIWorldMgr group)
    {
        // Enhancement is panel 5.
        UI_EquipmentPane pane = Panel<UI_EquipmentPane>(group.transform, "UI_EquipmentPane", 5);
        Transform t = pane.transform;
        // One ObjUIGrid template is shared by both enhancement panels and all six of their labels.
        ObjUIGrid objGrid = ObjGrid(Prefabs(t));
        Set(pane, "soliderPanel", EnhancePanel(t, "Light", ArmourType.Light, objGrid), "machinePanel", EnhancePanel(t, "Machine", ArmourType.Machine, objGrid));
        Button(t, "ShowLight");
        Button(t, "ShowMachine");
        // This runs during layout, once soliderPanel and machinePanel are both set.
        pane.ShowSoliderPanel();
        group.panels.Add(pane);
    }

    static Transform EnhancePanel(Transform parent, string name, ArmourType type, ObjUIGrid objGrid)
    {
        Transform panel = Go(name, parent).transform;
        // Each armour panel gets three labels (hp, def, att), named for example "Light_hp" or
        // "Machine_att".
        foreach (EnhanceType ehType in new[] { EnhanceType.hp, EnhanceType.def, EnhanceType.att })
        {
            CharacterEhUILabel label = Add<CharacterEhUILabel>(panel, name + "_" + ehType);
            label.type = type;
            label.ehType = ehType;
            Set(label, "expendObjListRoot", Go("Items", label.transform).transform, "expendObjGridPrefab", objGrid,
                "ehExpendText", Text(label.transform, "Cost"), "levelText", Text(label.transform, "Level"));
            Button(label.transform, "Upgrade");
        }
        return panel;
    }

    static partial void LayProduction(UIWorldMgr group)
    {
        // Unit production is panel 6.
        UI_CharacterMakePane pane = Panel<UI_CharacterMakePane>(group.transform, "UI_CharacterMakePane", 6);
        Transform t = pane.transform;
        // The makers are children of the group, not of the pane, so deactivating the pane does not
        // deactivate them.
        Transform makers = Go("CharacterMakers", group.transform).transform;
        // The infantry maker has globalID 1 and the machine maker globalID 2.
        pane.infantryMaker = Add<CharacterMake>(makers, "Infantry", "globalID", 1);
        pane.machineMaker = Add<CharacterMake>(makers, "Machine", "globalID", 2);
        CharacterUILabel label = Add<CharacterUILabel>(Prefabs(t), "CharacterUILabel");
        label._name = Text(label.transform, "Name");
        label.level = Text(label.transform, "Level");
        label.des = Text(label.transform, "Des");
        label.icon = Image(label.transform, "Icon");
        pane.labelPrefab = label;
        // The tab group's deffault is -1; its single "Make" tab is panel 0, created inactive.
        UIPanelGroup tabs = Add<UIPanelGroup>(t, "Tabs", "deffault", -1);
        BaseUIPanel make = Panel<BaseUIPanel>(tabs.transform, "Make", 0);
        tabs.panels.Add(make);
        Transform m = make.transform;
        pane.labelListRoot = Go("Units", m).transform;
        Set(pane, "numInput", Input(m, "Num"), "expendText", Text(m, "Cost"), "numText", Text(m, "Stock"), "queueText", Text(m, "Queue"));
        ((UnityEngine.UI.InputField)Get(pane, "numInput")).text = "1";
        Button(m, "Make");
        group.panels.Add(pane);
    }

    static partial void LayBackpack(UIWorldMgr group)
    {
        // The backpack is panel 8.
        BaseUIPanel panel = Panel<BaseUIPanel>(group.transform, "Backpack", 8);
        Transform t = panel.transform;
        Backpack backpack = panel.gameObject.AddComponent<Backpack>();
        // The item info view is a panel with ID 0 nested in the backpack, created inactive.
        ObjInfoUI info = Panel<ObjInfoUI>(t, "ObjInfoUI", 0);
        Set(info, "nameText", Text(info.transform, "Name"), "discribeText", Text(info.transform, "Describe"), "objImage", Image(info.transform, "Props"));
        backpack.selectEffect = Add<SelectUIGrid>(t, "Selected");
        backpack.selectEffect.gameObject.SetActive(false);
        Set(backpack, "objListRoot", Go("Items", t).transform, "objGridPrefab", ObjGrid(Prefabs(t)), "objInfoPanel", info);
        // backpack.Show runs each time the backpack panel's onPanelShow is invoked.
        panel.onPanelShow.AddListener(backpack.Show);
        group.panels.Add(panel);
    }

    /// <summary>
    /// The six texts sit under their own child named after the info block.
    /// </summary>
    static UI_RD_Center.InfoLabel Info(Transform parent, string name)
    {
        Transform t = Go(name, parent).transform;
        return new UI_RD_Center.InfoLabel
        {
            level = Text(t, "Level"), damage = Text(t, "Attack"), hp = Text(t, "Hp"),
            attackRate = Text(t, "AttackRate"), defence = Text(t, "Defence"), attackDis = Text(t, "Range")
        };
    }

    /// <summary>
    /// Each call builds a new template. Its icon object is named "Props", so its placeholder sprite
    /// is named "Props" too.
    /// </summary>
    static ObjUIGrid ObjGrid(Transform prefabs)
    {
        ObjUIGrid grid = Add<ObjUIGrid>(prefabs, "ObjUIGrid");
        return Set(grid, "icon", Image(grid.transform, "Props"), "nameText", Text(grid.transform, "Name"), "numText", Text(grid.transform, "Num"));
    }
}
