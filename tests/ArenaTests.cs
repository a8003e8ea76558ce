/*
 * Drives the game through Session command lines and checks what it shows and what it saves. The
 * friend tests run sessions in turn on one data directory and then read its PlayerData database.
 * The arena tests run one or two Player sessions side by side, each in its own AppDomain with its
 * own static game state, and Run steps them with "run 1" until a condition holds.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class ArenaTests : IDisposable
{
    public void Dispose()
    {
        // xUnit disposes each test's instance after that test, so one test's port never reaches
        // the next.
        Environment.SetEnvironmentVariable("KBE_PORT", null);
    }

    // A session of its own AppDomain, alive beside others, that arrives in the World at the given
    // level with the arena panel open; the game server stand-in runs in the test's domain.
    class Player : IDisposable
    {
        /// <summary>
        /// Uses the current setup so the same assemblies load. Statics such as GameController.core
        /// exist once per domain, which lets two players share one process.
        /// </summary>
        readonly AppDomain domain = AppDomain.CreateDomain("player", null, AppDomain.CurrentDomain.SetupInformation);
        public string Output = "";

        public Player(int level = 30)
        {
            domain.SetData("dataDir", Session.NewDataDir());
            domain.SetData("level", level);
            Do("call UIWorldMgr OnArenaBtnClick", "run 5");
        }

        /// <summary>
        /// DoCallBack takes only a static delegate with no arguments, so the lines and the output
        /// pass through domain data. The return value holds only this call's output, while Output
        /// gathers all of it.
        /// </summary>
        public string Do(params string[] lines)
        {
            domain.SetData("lines", lines);
            domain.DoCallBack(Execute);
            Output += (string)domain.GetData("output");
            return (string)domain.GetData("output");
        }

        /// <summary>
        /// The delegate runs in the player's domain and reads that domain's statics. The delegate
        /// and its result cross through SetData and GetData, so both must be serializable, as the
        /// numbers and strings used here are.
        /// </summary>
        public object Get(Func<object> value)
        {
            domain.SetData("value", value);
            domain.DoCallBack(Evaluate);
            return domain.GetData("value");
        }

        static void Evaluate()
        {
            AppDomain.CurrentDomain.SetData("value", ((Func<object>)AppDomain.CurrentDomain.GetData("value"))());
        }

        static void Execute()
        {
            // A null GameController.core means this domain has no session yet. The first call
            // starts one, applies the stored level and takes its output from mark 0.
            int mark = GameController.core == null ? 0 : Session.Mark;
            if (mark == 0)
            {
                Session.StartInWorld();
                GameController.core.account.level = (int)AppDomain.CurrentDomain.GetData("level");
            }
            Session.Do((string[])AppDomain.CurrentDomain.GetData("lines"));
            AppDomain.CurrentDomain.SetData("output", Session.Since(mark));
        }

        public void Dispose()
        {
            domain.DoCallBack(Session.Quit);
            AppDomain.Unload(domain);
        }
    }

    static void Run(Func<bool> done, params Player[] players)
    {
        // A timeout does not fail the test by itself; the assertions after the call catch it.
        for (DateTime until = DateTime.Now.AddSeconds(30); DateTime.Now < until && !done();)
        {
            Array.ForEach(players, p => p.Do("run 1"));
            Thread.Sleep(10);
        }
    }

    static void UsePort(bool server)
    {
        // Port 0 lets the system pick a free port. The listener stops at once so the game can use
        // the port, and without a server nothing listens there.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Environment.SetEnvironmentVariable("KBE_PORT", ((IPEndPoint)free.LocalEndpoint).Port.ToString());
        free.Stop();
        if (server)
        {
            new Thread(new KBEngine.GameServer(1).Run) { IsBackground = true }.Start();
        }
    }

    static void EnterBattle(Player a, Player b, bool rank)
    {
        // a searches about 100 ms before b. The condition reads the gathered Output, so a scene
        // load printed in any earlier step counts.
        a.Do("call UIArenaPanel SearchGame " + rank, "run 1");
        Thread.Sleep(100);
        b.Do("call UIArenaPanel SearchGame " + rank, "run 1");
        Run(() => a.Output.Contains("scene loaded: Network1V1") && b.Output.Contains("scene loaded: Network1V1"), a, b);
        a.Do("run 1");
        b.Do("run 1");
    }

    static object UnitHp()
    {
        // Gives the hp of the only friendly unit, or -1 when there are none or several, so a "> 0"
        // condition waits for exactly one unit.
        BaseCharacterUnit[] units = BattleManager.instance.friendRoot.GetComponentsInChildren<BaseCharacterUnit>();
        return units.Length == 1 ? units[0].info.baseAttribute.hp : -1;
    }

    [Fact]
    public void AFriendAddedByIdIsListedUntilDeleted()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // Only one Friends row is saved and the next session lists the 36-character id, so the
            // 4-character id is the one refused.
            Session.Do("type UIPanel_PlayerInfo idInput 0123", "call UIPanel_PlayerInfo AddFriend",
                "type UIPanel_PlayerInfo idInput " + new string('f', 36), "call UIPanel_PlayerInfo AddFriend");
            Session.Quit();
        });
        Assert.Single(Session.Query(dir, "PlayerData", "select id from Friends"));
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Assert.Contains(new string('f', 36), Session.Show("FriendsUIPanel"));
            // Deleting takes the label's OnDelete and then the panel's DeleteFriend. The empty
            // table afterwards shows the deletion was saved.
            Session.Do("call FriendUILabel OnDelete", "call FriendsUIPanel DeleteFriend", "run 2");
            Session.Quit();
        });
        Assert.Empty(Session.Query(dir, "PlayerData", "select id from Friends"));
    }

    [Fact]
    public void FriendsAfterADeletedOneStayListedAndANewOneTakesAFreeIndex()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            foreach (char c in "abc")
            {
                Session.Do("type UIPanel_PlayerInfo idInput " + new string(c, 32), "call UIPanel_PlayerInfo AddFriend");
            }
            Session.Quit();
        });
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // The regex in the third session expects a, c and d in that order, so label #2's
            // friend is gone and d follows c.
            Session.Do("call FriendUILabel#2 OnDelete", "call FriendsUIPanel DeleteFriend",
                "type UIPanel_PlayerInfo idInput " + new string('d', 32), "call UIPanel_PlayerInfo AddFriend");
            Session.Quit();
        });
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Assert.Matches("a{32}(.|\n)*c{32}(.|\n)*d{32}", Session.Show("FriendsUIPanel"));
            Session.Quit();
        });
    }

    [Fact]
    public void WithoutTheServerTheGameStaysOfflineAndSearchOffersARestart()
    {
        UsePort(false);
        using (Player a = new Player())
        {
            Assert.Contains("Title: Disconnected", a.Do("call UIArenaPanel SearchGame True", "show Dialog"));
        }
    }

    [Fact]
    public void ALoneSearchTimesOutAndACancelEndsIt()
    {
        UsePort(true);
        using (Player a = new Player(29))
        {
            // At level 29 a ranked search shows no Searching state. An unranked search does, and a
            // second one while it runs brings the Hold on dialog.
            Assert.DoesNotContain("Searching...", a.Do("call UIArenaPanel SearchGame True", "run 1", "show UIArenaPanel"));
            a.Do("call UIArenaPanel SearchGame False", "run 1", "call UIArenaPanel SearchGame False");
            Assert.Contains("Hold on", a.Do("show Dialog"));
            Assert.Contains("Searching...", a.Do("show UIWaitForMatch"));
            // Alone, the search ends with a search timeout dialog, and a cancel ends it with
            // search canceled. Both clear Searching from the panel.
            Run(() => a.Do("show Dialog").Contains("search timeout"), a);
            Assert.DoesNotContain("Searching...", a.Do("show UIArenaPanel"));
            a.Do("call UIArenaPanel SearchGame False", "run 1", "call UIArenaPanel CancelSearchGame");
            Run(() => a.Do("show Dialog").Contains("search canceled"), a);
            Assert.DoesNotContain("Searching...", a.Do("show UIArenaPanel"));
        }
    }

    [Fact]
    public void TwoSearchingPlayersEnterTheNetworkBattleWithEachOthersCommanderAndArmy()
    {
        UsePort(true);
        using (Player a = new Player())
        using (Player b = new Player())
        {
            EnterBattle(a, b, false);
            foreach (Player p in new[] { a, b })
            {
                // Each player's output has two commander skill lines and two army skill lines, one
                // per side.
                Assert.Contains("commander skills：1,1;2,1;7,1;8,1;\ncommander skills：1,1;2,1;7,1;8,1;\narmy skill level：1\narmy skill level：1", p.Output);
                Assert.Matches("Players1/PlayerLabel.*/Name: Ada(.|\n)*Players2/PlayerLabel.*/Name: Ada", p.Do("show"));
            }
            Assert.Equal(2, b.Get(() => GlobalDefine.PLAYER_FLAG));
            foreach (Player p in new[] { a, b })
            {
                Assert.Equal(110 * 1.11f, (float)p.Get(() => BattleManager.instance.enemyStation.info.baseAttribute.hp), 3);
            }
        }
    }

    [Fact]
    public void AUnitDeployedByOnePlayerIsOnBothScreensAndALeaverHandsTheRankedWinToTheOther()
    {
        UsePort(true);
        using (Player a = new Player())
        using (Player b = new Player())
        {
            b.Get(() => GameController.core.gameResources.PVPInfo.star = 1);
            EnterBattle(a, b, true);
            // After 300 steps a deploys one unit. Run then waits until both domains hold exactly
            // one friendly unit with hp above 0.
            a.Do("run 300", "call SpawnFriendUI#1 Release");
            Run(() => (float)a.Get(UnitHp) > 0 && (float)b.Get(UnitHp) > 0, a, b);
            // hp is changed to 50 in a's domain only, so b reaching 50 shows that the change
            // travels.
            a.Get(() => BattleManager.instance.friendRoot.GetComponentInChildren<BaseCharacterUnit>().info.baseAttribute.hp = 50);
            Run(() => (float)b.Get(UnitHp) == 50, a, b);
            Assert.Equal(50f, b.Get(UnitHp));
            // With b's copy at 0, a leaves. b then sees the surrender dialog and, after five
            // steps, the Surrendered title.
            b.Get(() => BattleManager.instance.friendRoot.GetComponentInChildren<BaseCharacterUnit>().info.baseAttribute.hp = 0);
            a.Do("call CombatResult ExitCombat");
            Run(() => a.Output.Contains("scene loaded: World") && b.Do("show Dialog").Contains("your enemy has surrendered"), a, b);
            Assert.Contains("Title: Surrendered", b.Do("run 5", "show"));
            b.Do("call CombatResult ExitCombat");
            Run(() => b.Output.Contains("scene loaded: World"), b);
            // The leaver's PVPInfo reads 0:0:1:0 with one saved PVP total. The winner's reads
            // 0:2:1:1, with one exp and one victory shown.
            Assert.Contains("Victories: 1", b.Do("call UIWorldMgr OnArenaBtnClick", "run 1", "show RankInfoUIPanel"));
            Assert.Equal("0:0:1:0", a.Get(() => GameController.core.gameResources.PVPInfo.ToString()));
            Assert.Equal(1, a.Get(() => Session.Query(UnityEngine.Application.persistentDataPath, "PlayerData", "select total from PVP")[0][0]));
            Assert.Equal("0:2:1:1", b.Get(() => GameController.core.gameResources.PVPInfo.ToString()));
            Assert.Equal(1, b.Get(() => GameController.core.account.exp));
        }
    }

    [Fact]
    public void AChatLineOfOneTo20CharactersShowsInTheSendersBubbleOnBothScreens()
    {
        UsePort(true);
        using (Player a = new Player())
        using (Player b = new Player())
        {
            EnterBattle(a, b, false);
            // An empty line gives Filed and 21 characters give Limit Exceeded, so lines of 1 to 20
            // characters are accepted. Dialog OK closes the dialog before the valid line is sent.
            Assert.Contains("Title: Filed", a.Do("call ChatButton OnClick", "call ChatUIPanel ChatCustomMsg", "show Dialog"));
            Assert.Contains("Title: Limit Exceeded", a.Do("type ChatUIPanel input " + new string('x', 21), "call ChatUIPanel ChatCustomMsg", "show Dialog"));
            a.Do("call Dialog OK", "type ChatUIPanel input Hello there", "call ChatUIPanel ChatCustomMsg");
            Run(() => Array.TrueForAll(new[] { a, b }, p => p.Do("show CreateBattlePlayerList#1").Contains("BubbleRight/Text: Hello there")), a, b);
            Assert.Contains("BubbleRight/Text: Hello there", b.Do("show CreateBattlePlayerList#1"));
            Assert.DoesNotContain("Hello there", a.Do("show CreateBattlePlayerList#2"));
        }
    }
}
