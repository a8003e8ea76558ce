using System;
using Xunit;

public class ArenaTests
{
    [Fact]
    public void AFriendAddedByIdIsListedUntilDeleted()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Session.Do("type UIPanel_PlayerInfo idInput 0123", "call UIPanel_PlayerInfo AddFriend",
                "type UIPanel_PlayerInfo idInput " + new string('f', 36), "call UIPanel_PlayerInfo AddFriend");
            Session.Quit();
        });
        Assert.Single(Session.Query(dir, "PlayerData", "select id from Friends"));
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Assert.Contains(new string('f', 36), Session.Show("FriendsUIPanel"));
            Session.Do("call FriendUILabel OnDelete", "call FriendsUIPanel DeleteFriend", "run 2");
            Session.Quit();
        });
        Assert.Empty(Session.Query(dir, "PlayerData", "select id from Friends"));
    }
}
