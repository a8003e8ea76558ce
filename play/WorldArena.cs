// The arena panel (10) of UIWorldMgr, and beside the player's panel on the World UI root: the
// friends list with its delete confirmation.
using UnityEngine;
using UnityEngine.UI;
using static Layout;

public static partial class WorldUI
{
    static partial void LayArena(UIWorldMgr group)
    {
        LayFriends(group.transform.parent);
    }

    static void LayFriends(Transform root)
    {
        GameObject go = Go("FriendsUIPanel", root, false);
        FriendsUIPanel friends = go.AddComponent<FriendsUIPanel>();
        Transform t = friends.transform;
        FriendUILabel label = Go("FriendUILabel", Prefabs(t)).AddComponent<FriendUILabel>();
        Transform l = label.transform;
        label.statusIcon = Image(l, "Status");
        label.statusSprite = new[] { Sprite("online"), Sprite("offline") };
        label.nameText = Text(l, "Name");
        label.levelText = Text(l, "Rank");
        label.playerLevelText = Text(l, "Level");
        label.winRateText = Text(l, "Victories");
        Set(label, "deleteBut", Button(l, "Delete", label.OnDelete).gameObject);
        BaseUIPanel confirm = Panel<BaseUIPanel>(t, "DeletePanel", 0);
        Button(confirm.transform, "OK", friends.DeleteFriend);
        Button(confirm.transform, "Cancel", confirm.Hide);
        friends.labelPrefab = label;
        friends.friendsListRoot = Go("List", t).transform;
        Set(friends, "panel", confirm, "contentText", Text(confirm.transform, "Content"));
        go.SetActive(true);
    }
}
