// The World's UI under UIMgr (state 1), kept across scenes: the HUD (PlayerUI), the welcome pane,
// the player's panel and UIWorldMgr (tag "UIPanelManager") with the panels in the order of their
// ids, so that the army panel (2) is second in the list. Each panel is laid out in a file of its
// own.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Layout;

public static partial class WorldUI
{
    /// <summary>
    /// Order matters: the HUD is built first, because the welcome pane reads its nameText and
    /// LayPlayerInfo looks up "PlayerUI/Name" under root.
    /// </summary>
    public static void Lay(Transform root)
    {
        PlayerUI hud = Add<PlayerUI>(root, "PlayerUI");
        Set(hud,
            "label", Assets(hud.transform, "Stocks"),
            "growLabel", Assets(hud.transform, "Growth"),
            "nameText", Text(hud.transform, "Name"),
            "levelText", Text(hud.transform, "Level"));

        UI_WelcomePane welcome = Add<UI_WelcomePane>(root, "UI_WelcomePane");
        // The welcome pane's own panel uses id 0 and is not added to UIWorldMgr's list.
        welcome.panel = Panel<BaseUIPanel>(welcome.transform, "Pane", 0);
        welcome.input = Input(welcome.panel.transform, "Input");
        Text(welcome.panel.transform, "Title", "Name your commander");
        // The welcome pane shares the HUD's name Text rather than getting one of its own.
        welcome.nameText = (Text)Get(hud, "nameText");
        welcome.onSuccessful = new UnityEvent();
        // A successful naming refreshes the HUD. isFinished is created with no listeners.
        welcome.onSuccessful.AddListener(hud.RefreshPlayerInfo);
        welcome.isFinished = new UnityEvent();

        LayPlayerInfo(root);

        // Gives UIWorldMgr the field value deffault = -1 through Add's name-value pairs.
        UIWorldMgr group = Add<UIWorldMgr>(root, "UIWorldMgr", "deffault", -1);
        group.gameObject.tag = "UIPanelManager";
        // Keep these calls in step with the panel ids: build 1, store 7, map 9, refinery 11,
        // events 12.
        LayBuild(group);
        LayArmy(group);
        LayCommanders(group);
        LayResearch(group);
        LayEquipment(group);
        LayProduction(group);
        LayStore(group);
        LayBackpack(group);
        LayMap(group);
        LayArena(group);
        LayRefinery(group);
        LayEvents(group);
        // The daily rewards and the guide hang under root, not under the group, so they are not in
        // its panels list.
        LayDailyReward(root);
        LayGuide(root);
    }

    /// <summary>
    /// A partial method with no implementing part is dropped together with its calls, so Lay builds
    /// only the layouts that have a body.
    /// </summary>
    static partial void LayArmy(UIWorldMgr group);
    static partial void LayCommanders(UIWorldMgr group);
    static partial void LayResearch(UIWorldMgr group);
    static partial void LayEquipment(UIWorldMgr group);
    static partial void LayProduction(UIWorldMgr group);
    static partial void LayStore(UIWorldMgr group);
    static partial void LayBackpack(UIWorldMgr group);
    static partial void LayArena(UIWorldMgr group);
    static partial void LayRefinery(UIWorldMgr group);
    static partial void LayEvents(UIWorldMgr group);
    static partial void LayDailyReward(Transform root);
    static partial void LayGuide(Transform root);

    /// <summary>
    /// Makes five resource Texts under one object. The Diamond text is bound to the gold field.
    /// </summary>
    static PlayerUI.AssetLabel Assets(Transform parent, string name)
    {
        Transform t = Go(name, parent).transform;
        return new PlayerUI.AssetLabel
        {
            oil = Text(t, "Oil"),
            money = Text(t, "Money"),
            rare = Text(t, "Rare"),
            iron = Text(t, "Iron"),
            gold = Text(t, "Diamond")
        };
    }

    /// <summary>
    /// nameText holds two Texts, this panel's and the HUD's. root.Find returns null if PlayerUI is
    /// missing, and GetComponent would then throw.
    /// </summary>
    static void LayPlayerInfo(Transform root)
    {
        UIPanel_PlayerInfo info = Add<UIPanel_PlayerInfo>(root, "UIPanel_PlayerInfo");
        Transform t = info.transform;
        BaseUIPanel changeName = Panel<BaseUIPanel>(t, "ChangeNamePanel", 0);
        Set(info,
            "bGMSwitch", Switch(t, "Music", info.ChangeBGMSwitch),
            "audioEffectSwitch", Switch(t, "Sound", info.ChangeAudioEffect),
            "nameInput", Input(changeName.transform, "NameInput"),
            "idInput", Input(t, "FriendIdInput"),
            "nameText", new[] { Text(t, "Name"), root.Find("PlayerUI/Name").GetComponent<Text>() },
            "idText", Text(t, "Id"),
            "levelText", Text(t, "Level"),
            "rankText", Text(t, "Rank"),
            "battleCounterText", Text(t, "Victories"),
            "expBar", Image(t, "ExpBar"),
            "changeNamePanel", changeName);
    }

    /// <summary>
    /// leftToggle is the "off" state and rightToggle the "on" state. The action is wrapped in a new
    /// UnityEvent assigned to onValueChanged.
    /// </summary>
    static DSSwitch Switch(Transform parent, string name, UnityAction onValueChanged)
    {
        DSSwitch s = Add<DSSwitch>(parent, name);
        s.leftToggle = Text(s.transform, "Off", name + " off").gameObject;
        s.rightToggle = Text(s.transform, "On", name + " on").gameObject;
        UnityEvent changed = new UnityEvent();
        changed.AddListener(onValueChanged);
        Set(s, "onValueChanged", changed);
        return s;
    }
}
