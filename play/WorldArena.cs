// The arena panel (10) of UIWorldMgr: ranked and training search, the waiting view with its
// cancel button, the ranked lock and the rank. On the World UI root (kept across scenes): the
// match room, and beside the player's panel the friends list with its delete confirmation.
using UnityEngine;
using UnityEngine.UI;
using static Layout;

public static partial class WorldUI
{
    /// <summary>
    /// The arena is panel 10 of the group. UIArenaPanel sits on the same object as the BaseUIPanel.
    /// </summary>
    static partial void LayArena(UIWorldMgr group)
    {
        BaseUIPanel panel = Panel<BaseUIPanel>(group.transform, "ArenaPanel", 10);
        Transform t = panel.transform;
        UIArenaPanel arena = panel.gameObject.AddComponent<UIArenaPanel>();
        Button(t, "Ranked");
        Button(t, "Training");
        // The mask starts inactive with its lock text, and UnlockTips holds it as disableMask.
        GameObject mask = Go("DisableMask", t, false);
        Text(mask.transform, "Text", "Ranked unlocks at level 30");
        Set(Add<UIArenaUnlockTips>(t, "UnlockTips"), "disableMask", mask);

        // The waiting view is a panel with ID 0 nested in the arena, created inactive. Its Cancel
        // button is not wired here.
        BaseUIPanel wait = Panel<BaseUIPanel>(t, "WaitForMatch", 0);
        arena.waitForMatch = wait.gameObject.AddComponent<UIWaitForMatch>();
        arena.waitForMatch.label = Text(wait.transform, "Label");
        arena.waitForMatch.time = Text(wait.transform, "Time");
        Button(wait.transform, "Cancel");

        RankInfoUIPanel rank = Go("RankInfoUIPanel", t, false).AddComponent<RankInfoUIPanel>();
        Transform r = rank.transform;
        // The 24 placeholder sprites are named "rank0" to "rank23".
        rank.rankIcons = new Sprite[24];
        for (int i = 0; i < rank.rankIcons.Length; i++)
        {
            rank.rankIcons[i] = Sprite("rank" + i);
        }
        rank.rankIcon = Image(r, "RankIcon");
        // The Star template lives under the rank panel's own inactive Prefabs.
        rank.starImage = Image(Prefabs(r), "Star").gameObject;
        rank.starlistRoot = Go("Stars", r).transform;
        rank.subLevelText = Text(r, "Rank");
        rank.winRateText = Text(r, "WinRate");
        rank.victoryText = Text(r, "Victories");
        rank.totalText = Text(r, "Battles");
        // rank.Refresh runs each time the arena panel's onPanelShow is invoked.
        panel.onPanelShow.AddListener(rank.Refresh);
        // The rank panel was built inactive and is activated only once all its fields are set.
        rank.gameObject.SetActive(true);
        group.panels.Add(panel);

        // group.transform.parent is the World UI root, so MatchRoom and the friends panel sit
        // beside the panel group rather than inside it.
        Add<MatchRoom>(group.transform.parent, "MatchRoom");
        LayFriends(group.transform.parent);
    }

    static void LayFriends(Transform root)
    {
        // The friends panel is built inactive and activated at the end, after its fields are set.
        GameObject go = Go("FriendsUIPanel", root, false);
        FriendsUIPanel friends = go.AddComponent<FriendsUIPanel>();
        Transform t = friends.transform;
        FriendUILabel label = Go("FriendUILabel", Prefabs(t)).AddComponent<FriendUILabel>();
        Transform l = label.transform;
        label.statusIcon = Image(l, "Status");
        // statusSprite holds online at index 0 and offline at index 1.
        label.statusSprite = new[] { Sprite("online"), Sprite("offline") };
        label.nameText = Text(l, "Name");
        label.levelText = Text(l, "Rank");
        label.playerLevelText = Text(l, "Level");
        label.winRateText = Text(l, "Victories");
        Set(label, "deleteBut", Button(l, "Delete").gameObject);
        // The delete confirmation is a panel with ID 0, created inactive. It is stored in the
        // friends panel's "panel" field together with its content text.
        BaseUIPanel confirm = Panel<BaseUIPanel>(t, "DeletePanel", 0);
        Button(confirm.transform, "OK");
        Button(confirm.transform, "Cancel");
        friends.labelPrefab = label;
        friends.friendsListRoot = Go("List", t).transform;
        Set(friends, "panel", confirm, "contentText", Text(confirm.transform, "Content"));
        go.SetActive(true);
    }
}
