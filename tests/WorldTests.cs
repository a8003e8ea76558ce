/*
 * World tests drive each scenario through Session: Start or StartInWorld, console commands passed
 * to Do, Show to read a UI's text, and Quit, with direct reads and writes on GameController.core
 * in between. Tests that run two sessions on the same data directory check what survives a
 * restart: the single account, the nickname, the music switch, the camera and the offline time.
 * Database queries through Session.Query run between or after sessions, not inside them.
 */
using System;
using dscore;
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void LoginCreatesTheAccountOnceAndEntersTheWorld()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.Start();
            Session.Do("run 120", "call UILogin Login", "run 60", "scene");
            Assert.Contains("scene: World", Session.Output);
            Assert.Contains("create account successful", Session.Output);
            Assert.Contains("Stocks/Money: 5000", Session.Show("PlayerUI"));
            // At level 1 expMax is 90, and AddExp(0) adds nothing, so the level must stay 1;
            // TheHudFollowsALevelGained adds exactly 90 to reach level 2.
            Assert.Equal(90, GameController.core.account.expMax);
            GameController.core.account.AddExp(0);
            Assert.Equal(1, GameController.core.account.level);
            Session.Quit();
        });
        Session.Run(dir, () =>
        {
            Session.Start();
            // In the second session the account already exists, so CreateAccount must fail, yet
            // Login must still reach the world; the query after this session then finds a single
            // tbl_Account row.
            Session.Do("run 120", "call UILogin CreateAccount", "run 2");
            Assert.Contains("Error: create account failed", Session.Output);
            Session.Do("call UILogin Login", "run 60", "scene");
            Assert.DoesNotContain("login failed", Session.Output);
            Assert.Contains("scene: World", Session.Output);
            Session.Quit();
        });
        Assert.Single(Session.Query(dir, "PlayerData", "select * from tbl_Account"));
    }

    [Fact]
    public void TheCommanderIsNamedOnceAndKeepsTheName()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.Start();
            Session.Do("run 120", "call UILogin Login", "run 60");
            Assert.Contains("Name your commander", Session.Show("UI_WelcomePane"));
            // Three invalid names are tried in turn: one with a space, "Adalovelace" with 11
            // characters against the 10-character limit, and an empty input; each shows its own
            // dialog and the nickname stays empty.
            Session.Do("type UI_WelcomePane input Ada Byron", "call UI_WelcomePane ChangeName");
            Assert.Contains("The name can not contain spaces", Session.Show("Dialog"));
            Session.Do("type UI_WelcomePane input Adalovelace", "call UI_WelcomePane ChangeName");
            Assert.Contains("Can not exceed 10 characters", Session.Show("Dialog"));
            Session.Do("type UI_WelcomePane input", "call UI_WelcomePane ChangeName");
            Assert.Contains("Please enter a valid name", Session.Show("Dialog"));
            Assert.Equal(string.Empty, GameController.core.account.nickName);
            // A valid name updates the HUD and closes the welcome prompt; the second session
            // checks that both still hold after a restart.
            Session.Do("type UI_WelcomePane input Ada", "call UI_WelcomePane ChangeName");
            Assert.Contains("PlayerUI/Name: Ada", Session.Show("PlayerUI"));
            Assert.DoesNotContain("Name your commander", Session.Show("UI_WelcomePane"));
            Session.Quit();
        });
        Session.Run(dir, () =>
        {
            Session.Start();
            Session.Do("run 120", "call UILogin Login", "run 60");
            Assert.Contains("PlayerUI/Name: Ada", Session.Show("PlayerUI"));
            Assert.DoesNotContain("Name your commander", Session.Show("UI_WelcomePane"));
            Session.Quit();
        });
    }

    [Fact]
    public void TheHudShowsTheStocksAndTheGrowthRates()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            string hud = Session.Show("PlayerUI");
            Assert.Contains("Stocks/Money: 5000", hud);
            Assert.Contains("Stocks/Diamond: 300", hud);
            Assert.Contains("Growth/Rare: 240", hud);
            // Money is changed directly on the asset, not through the UI, so the HUD is read again
            // only after 60 more steps have run, expecting 5000 plus 7.
            GameController.core.gameResources.baseAsset.money += 7;
            Session.Do("run 60");
            Assert.Contains("Stocks/Money: 5007", Session.Show("PlayerUI"));
            Session.Quit();
        });
    }

    [Fact]
    public void TheHudFollowsALevelGained()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            // Adding exactly expMax (90) experience at level 1 must raise the level to 2 after one
            // step.
            GameController.core.account.AddExp(90);
            Session.Do("run 1");
            Assert.Contains("PlayerUI/Level: 2", Session.Show("PlayerUI"));
            Session.Quit();
        });
    }

    [Fact]
    public void ThePlayerPanelRenamesForDiamondsAndKeepsTheMusicSwitch()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Session.Do("type UIPanel_PlayerInfo nameInput Grace", "call UIPanel_PlayerInfo ChangeName");
            Assert.Equal("Grace", GameController.core.account.nickName);
            // The first rename succeeds and gold is 200 afterwards; after an Expend with 150 in
            // the fifth BaseAsset argument, the second rename must be refused with "Not Enough"
            // and the name stays Grace.
            Assert.Equal(200, GameController.core.gameResources.baseAsset.gold);
            GameController.core.gameResources.Expend(new BaseAsset(0, 0, 0, 0, 150));
            Session.Do("type UIPanel_PlayerInfo nameInput Hopper", "call UIPanel_PlayerInfo ChangeName");
            Assert.Equal("Grace", GameController.core.account.nickName);
            Assert.Contains("Not Enough", Session.Show("Dialog"));
            // Dialog OK dismisses the refusal before the friend id "1234" is entered, which must
            // be rejected as too short.
            Session.Do("call Dialog OK", "type UIPanel_PlayerInfo idInput 1234", "call UIPanel_PlayerInfo AddFriend");
            Assert.Contains("Too short", Session.Show("Dialog"));
            // The switch turns background music off both in GameSetting and on the BGMManager's
            // AudioSource volume; the second session checks that the setting and the panel text
            // "Music off" survive the restart.
            Session.Do("call DSSwitch#1 Switch");
            Assert.False(GameSetting.Instance.BGMSwitch);
            Assert.Equal(0f, UnityEngine.Object.FindObjectOfType<BGMManager>().GetComponent<AudioSource>().volume);
            Session.Do("call UIPanel_PlayerInfo ExitGame");
            Assert.True(EngineLoop.QuitRequested);
            Session.Quit();
        });
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Assert.False(GameSetting.Instance.BGMSwitch);
            Assert.Contains("Music off", Session.Show("UIPanel_PlayerInfo"));
            Assert.Contains("PlayerUI/Name: Grace", Session.Show("PlayerUI"));
            Session.Quit();
        });
    }

    [Fact]
    public void TheWorldMapOpensNeighboursSelectsProvincesAndKeepsTheCamera()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            WorldMapMgr world = UnityEngine.Object.FindObjectOfType<WorldMapMgr>();
            // Map 1 starts occupied, map 2 can be occupied and map 9 cannot; clicking map 2 makes
            // it current, gives it the select material and opens the MapPanel.
            Assert.Equal(MapState.HasBeenOccupy, world.GetMap(1).info.mapState);
            Assert.Equal(MapState.CanOccupy, world.GetMap(2).info.mapState);
            Assert.Equal(MapState.CannotOccupy, world.GetMap(9).info.mapState);
            Session.Do("call WorldMapMgr ClickById 2", "run 1");
            Assert.Same(world.GetMap(2), world.current);
            Assert.Equal("select", world.GetMap(2).material.material.name);
            Assert.Contains("MapPanel", Session.Show("UIWorldMgr"));
            // ResOrFactionColor toggles the coloring: after one call map 3 has a material other
            // than canOccupy, and after the second it is back to canOccupy.
            Session.Do("call WorldMapMgr ResOrFactionColor");
            Assert.NotEqual("canOccupy", world.GetMap(3).material.material.name);
            Session.Do("call WorldMapMgr ResOrFactionColor");
            Assert.Equal("canOccupy", world.GetMap(3).material.material.name);
            Session.Do("call UIWorldMgr OnEventBtnClick");
            Assert.Contains("Event unlock at level 6", Session.Show("Dialog"));
            // The camera is moved and zoomed just before Quit; the next session must restore this
            // exact position and orthographic size after two steps.
            Camera.main.transform.position = new Vector3(5, 80, 7);
            Camera.main.orthographicSize = 30;
            Session.Quit();
        });
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Session.Do("run 2");
            Assert.Equal(new Vector3(5, 80, 7), Camera.main.transform.position);
            Assert.Equal(30f, Camera.main.orthographicSize);
            Session.Quit();
        });
    }

    [Fact]
    public void OfflineGrowthCreditsWholeHoursAndKeepsTheRest()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Assert.Equal(5000, GameController.core.gameResources.baseAsset.money);
            // Moving clearTime back by 9000 seconds makes the next start see two and a half hours
            // of absence.
            GameController.core.account.clearTime -= 9000;
            Session.Quit();
        });
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // Worked: 2400 / 24 is 100 per whole hour, and 9000 seconds hold 2 whole hours, giving
            // 5000 + 200 = 5200. The leftover 1800 seconds are not credited but kept, so time
            // minus clearTime lies between 1800 and 1830, allowing 30 seconds for the start.
            Assert.Equal(5000 + 2400 / 24 * 2, GameController.core.gameResources.baseAsset.money);
            Assert.InRange(dscore.Time.time - GameController.core.account.clearTime, 1800, 1830);
            Session.Quit();
        });
    }
}
