/*
 * Drives the battle rules end to end through Session. Each test starts the host in a fresh data
 * directory, enters a battle by clicking a province on the world map and attacking, and then feeds
 * typed commands. It then checks the shown text, the live objects and the saved database.
 * EnterBattle and EnterEvent are the shared ways in, and Units gathers the unit components under
 * one side's root. Database asserts placed after Session.Run returns read only what the session
 * wrote before it quit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Enters the battle for province 2 from the world map. Callers must be inside Session.Run,
    /// because StartInWorld boots the host in that session's domain.
    /// </summary>
    static void EnterBattle()
    {
        Session.StartInWorld();
        Session.Do("call WorldMapMgr ClickById 2", "run 1", "call UIMapPanel Attack", "run 3");
    }

    /// <summary>
    /// Finds units at any depth under the root, the root included. Unity's parameterless
    /// GetComponentsInChildren skips inactive objects.
    /// </summary>
    static BaseCharacterUnit[] Units(Transform root)
    {
        return root.GetComponentsInChildren<BaseCharacterUnit>();
    }

    [Fact]
    public void AWonBattleOccupiesTheProvinceAndOpensItsNeighbours()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // Attacking province 1 comes first, and its panel then no longer lists Attack. Only
            // after that is province 2 opened.
            Session.Do("call WorldMapMgr ClickById 1", "run 1", "call UIMapPanel Attack", "run 1");
            Assert.DoesNotContain("Attack", Session.Show("UIMapPanel"));
            Session.Do("call WorldMapMgr ClickById 2", "run 1");
            string panel = Session.Show("UIMapPanel");
            Assert.Contains("Name: Ashfield", panel);
            Assert.Contains("Drops: Steel Plate x3 Medical Kit x1", panel);
            // Slots 4 and 5 are released, and the battle is left to run until scene Common002
            // shows a result with the province's drops.
            Session.Do("call UIMapPanel Attack", "run 500", "call SpawnFriendUI#4 Release", "call SpawnFriendUI#5 Release", "run 3000", "scene");
            Assert.Contains("scene: Common002", Session.Output);
            Assert.Contains("Drops/ObjGrid(Clone)/Name: Steel Plate", Session.Show("CombatResult"));
            // After leaving combat, province 4's panel reports it can be occupied, which is the
            // neighbour the won province opens.
            Session.Do("call CombatResult ExitCombat", "run 2", "call WorldMapMgr ClickById 4", "run 1");
            Assert.Contains("State: Can be occupied", Session.Show("UIMapPanel"));
            Assert.Contains("Growth/Rare: 360", Session.Show("PlayerUI"));
            Session.Quit();
        });
        // Province 2's saved state and object 101's count are read from the database that the
        // finished session left behind.
        Assert.Equal(1, Session.Query(dir, "PlayerData", "select state from MapConfig where id = 2")[0][0]);
        Assert.Equal(13, Session.Query(dir, "PlayerData", "select num from Object where id = 101")[0][0]);
    }

    [Fact]
    public void ADeployTakesOilPopulationAndStockAndIsRefusedWhenShort()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            EnterBattle();
            // The same info object is read and written below, so the test relies on it being the
            // live battle state.
            BattleAssetInfo info = BattleAssetManager.Instance.info;
            Session.Do("call SpawnFriendUI#4 Release", "run 1");
            // One slot-4 release leaves oil at 15 and population at 3. It also cuts the slot's
            // TankNum to 9 and disables its button.
            Assert.Equal(new[] { 15, 3 }, new[] { info.oil, info.people });
            Assert.Contains("Slot4/TankNum: 9", Session.Show("CommanderPanel"));
            Assert.False(Object.FindObjectOfType<CommanderPanel>().characterUIItems[3].GetComponent<DGButton>().interactable);
            Assert.Single(Units(BattleManager.instance.friendRoot));
            // Slot 5 is released twice with no run in between, and the output must contain the oil
            // refusal.
            Session.Do("call SpawnFriendUI#5 Release", "call SpawnFriendUI#5 Release");
            Assert.Contains("not enough oil,please wait...", Session.Output);
            // Another slot-4 release is expected to bring oil to exactly 0.
            Session.Do("call SpawnFriendUI#4 Release");
            Assert.Equal(0, info.oil);
            // Oil and population are set by hand so that the population check, not oil, refuses
            // the next slot-4 release.
            info.oil = 30;
            info.people = 19;
            Session.Do("call SpawnFriendUI#4 Release", "run 100");
            Assert.Contains("The population has reached the upper limit", Session.Output);
            // After the refusal and run 100, oil is expected at 32, up from the 30 set by hand.
            Assert.Equal(32, info.oil);
            // After run 220 more, three friendly units stand and the slot-4 button is enabled
            // again.
            Session.Do("run 220");
            Assert.Equal(3, Units(BattleManager.instance.friendRoot).Length);
            Assert.True(Object.FindObjectOfType<CommanderPanel>().characterUIItems[3].GetComponent<DGButton>().interactable);
            Session.Quit();
        });
    }

    [Fact]
    public void OilAtItsLimitTakesNothingFromTheReserve()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () => { Session.StartInWorld(); Session.Quit(); });
        // Query writes between sessions, so the second session loads with 40 oil in the Asset row.
        Session.Query(dir, "PlayerData", "update Asset set oil = @p0", 40);
        Session.Run(dir, () =>
        {
            EnterBattle();
            // Over 20 steps of run 50, the dialog must never show an oil shortage. Battle oil ends
            // at 33, the same maxOil the passive-skill test expects.
            for (int i = 0; i < 20; i++)
            {
                Session.Do("run 50");
                Assert.DoesNotContain("Not enough oil", Session.Show("Dialog"));
            }
            Assert.Equal(33, BattleAssetManager.Instance.info.oil);
            Session.Quit();
        });
    }

    [Fact]
    public void EnemyWavesComeAtTheirTimes()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            EnterBattle();
            // One enemy is under enemyRoot after run 600 and a second one by run 700, which fixes
            // when the second wave arrives.
            Session.Do("run 600");
            Assert.Single(Units(BattleManager.instance.enemyRoot));
            Session.Do("run 100");
            Assert.Equal(2, Units(BattleManager.instance.enemyRoot).Length);
            Session.Quit();
        });
    }

    [Fact]
    public void DamageIsReducedByDefenceUnlessItIsReal()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            EnterBattle();
            Session.Do("call SpawnFriendUI#1 Release", "run 1");
            BaseCharacterUnit unit = Units(BattleManager.instance.friendRoot)[0];
            // Defence is forced to 10 so the numbers are fixed. A 30-point Damage that is not real
            // takes 22.5 hp; one marked real takes the full 30, so hp ends 52.5 below the start.
            unit.info.baseAttribute.defence = 10;
            float hp = unit.info.baseAttribute.hp;
            // SendMessage calls OnAttack by name on the unit's components.
            unit.SendMessage("OnAttack", new Damage(null, 30, false));
            Assert.Equal(hp - 22.5f, unit.info.baseAttribute.hp, 3);
            unit.SendMessage("OnAttack", new Damage(null, 30, true));
            Assert.Equal(hp - 52.5f, unit.info.baseAttribute.hp, 3);
            Session.Quit();
        });
    }

    [Fact]
    public void TheCommandersPassiveSkillsBuffHisUnitsStationAndOil()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            EnterBattle();
            // The test expects an enemy unit under enemyRoot by this point, to serve as the
            // unbuffed reference.
            Session.Do("run 300", "call SpawnFriendUI#1 Release", "run 2");
            // The stock info for character 1, after init, gives the base attributes that the buffs
            // are measured against.
            BaseInfo soldier = GameController.core.gameResources.GetCharacterItem(1).info;
            soldier.init();
            BaseCharacterUnit friend = Units(BattleManager.instance.friendRoot)[0];
            BaseCharacterUnit enemy = Units(BattleManager.instance.enemyRoot)[0];
            // Friendly damage and defence are base × 1.11 while the enemy keeps base damage, so
            // the buff reaches only the commander's side. His station's hp is 110 × 1.11 and
            // battle maxOil is 33.
            Assert.Equal(soldier.baseAttribute.damage * 1.11f, friend.info.baseAttribute.damage, 3);
            Assert.Equal(soldier.baseAttribute.defence * 1.11f, friend.info.baseAttribute.defence, 3);
            Assert.Equal(soldier.baseAttribute.damage, enemy.info.baseAttribute.damage, 3);
            Assert.Equal(110 * 1.11f, BattleManager.instance.friendStation.info.baseAttribute.hp, 3);
            Assert.Equal(33, BattleAssetManager.Instance.info.maxOil);
            Session.Quit();
        });
    }

    [Fact]
    public void QuickTriggerShortensTheTimeBetweenShotsAndForcedMarchRaisesTheSpeed()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            // Commander 2 is upgraded, then chosen in the army setting with character 1 sent to
            // battle, before province 2 is attacked.
            Session.Do("call UIWorldMgr OnCommanderBtnClick", "run 2", "call CommanderUILabel#2 OnClick", "call UICommanderPanel UpgradeCommander", "run 1",
                "call Dialog OK", "call UIWorldMgr OnArmyBtnClick", "run 20", "call UIArmySettingPanel MoveToNextCommander", "run 20",
                "call UIArmySettingPanel ClickCharacterByIdToBattle 1", "call UIArmySettingPanel SelectCommander");
            Session.Do("call WorldMapMgr ClickById 2", "run 1", "call UIMapPanel Attack", "run 3", "call SpawnFriendUI#1 Release", "run 1");
            BaseInfo soldier = GameController.core.gameResources.GetCharacterItem(1).info;
            BaseCharacterUnit friend = Units(BattleManager.instance.friendRoot)[0];
            // attackRate is divided by 1.11 while moveSpeed is multiplied by it, so attackRate
            // acts as the time between shots.
            Assert.Equal(soldier.baseAttribute.attackRate / 1.11f, friend.info.baseAttribute.attackRate, 3);
            Assert.Equal(soldier.baseAttribute.moveSpeed * 1.11f, friend.info.baseAttribute.moveSpeed, 3);
            Session.Quit();
        });
    }

    [Fact]
    public void ASkillRaisedInTheCommandersPanelReachesTheNextBattle()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            // Skill 1 is upgraded once in the commander panel. The battle's info bar then shows
            // the skill text at Level 2.
            Session.Do("call UIWorldMgr OnCommanderBtnClick", "run 2", "call SkillGrid#1 OnClick", "call UICommanderPanel UpgradeSkill",
                "call WorldMapMgr ClickById 2", "run 1", "call UIMapPanel Attack", "run 3", "call SkillReleaseGrid#1 ShowDisOnInformation");
            Assert.Contains("Firepower | Effect: Friendly units deal 10% more damage, +1% per level. | Level: 2", Session.Show("InformationBar"));
            Session.Quit();
        });
    }

    [Fact]
    public void TheResultCountsTheLossesGivesExpAndSavesTheUnitsLeft()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            EnterBattle();
            // Both sides' units are zeroed first and the enemy station afterwards, with two runs
            // after each step before the result is read.
            Session.Do("call SpawnFriendUI#1 Release", "call SpawnFriendUI#2 Release", "run 300");
            foreach (BaseCharacterUnit unit in Units(BattleManager.instance.friendRoot).Concat(Units(BattleManager.instance.enemyRoot)))
            {
                unit.info.baseAttribute.hp = 0;
            }
            Session.Do("run 2");
            BattleManager.instance.enemyStation.info.baseAttribute.hp = 0;
            Session.Do("run 2");
            string result = Session.Show("CombatResult");
            // Two friendly units lost cost 5 oil and 2 population, and one enemy lost cost 2 oil
            // and 1 population.
            Assert.Contains("FriendTotal: unit:2  oil:5  popu:2", result);
            Assert.Contains("EnemyTotal: unit:1  oil:2  popu:1", result);
            Assert.Equal(1, GameController.core.account.exp);
            Session.Quit();
        });
        // After quitting, the saved asset oil and the counts of characters 1 and 2 are read back
        // in id order.
        Assert.Equal(1995, Session.Query(dir, "PlayerData", "select oil from Asset")[0][0]);
        Assert.Equal(new object[] { 19, 14 }, Session.Query(dir, "PlayerData", "select num from CharacterInfo where id <= 2 order by id").Select(r => r[0]).ToArray());
    }

    [Fact]
    public void BuildingAMineSpendsItsCostAndRaisesTheGrowthUpToThreeMines()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // One build on province 1 shows Mine2, raises oil growth to 1440 and leaves iron at
            // 1200. A second build is refused for its cost.
            Session.Do("call UIWorldMgr OnBuildBtnClick", "run 1", "call MapUILabel Create", "run 1");
            string shown = Session.Show("UIWorldMgr") + Session.Show("PlayerUI");
            Assert.Contains("Mines/Mine2: mine", shown);
            Assert.Contains("Output: 480", shown);
            Assert.Contains("Growth/Oil: 1440", shown);
            Assert.Contains("Stocks/Iron: 1200", shown);
            Session.Do("call Dialog OK", "call MapUILabel Create", "run 1");
            Assert.Contains("Title: Not Enough", Session.Show("Dialog"));
            // building is forced to 3 in memory so the next refusal comes from the three-mine cap
            // rather than the cost. The saved row still says 2, so neither that forced value nor
            // either refusal reaches the database.
            Object.FindObjectOfType<WorldMapMgr>().GetMap(1).info.building = 3;
            Session.Do("call Dialog OK", "call MapUILabel Create", "run 1");
            Assert.Contains("Content: At most 3 mines in a province", Session.Show("Dialog"));
            Session.Quit();
        });
        Assert.Equal(new object[] { 2000, 350, 1200, 2, 1440 }, Session.Query(dir, "PlayerData", "select money, rare, iron, (select building from MapConfig where id = 1), oilGrowthRate from Asset")[0]);
    }

    /// <summary>
    /// Sets level 6 before opening the event panel, so events locked above that level stay locked.
    /// It then clicks the given grid and confirms the dialog.
    /// </summary>
    static void EnterEvent(int grid)
    {
        Session.StartInWorld();
        GameController.core.account.level = 6;
        Session.Do("call UIWorldMgr OnEventBtnClick", "run 1", "call UIEventGrid#" + grid + " OnClick", "call Dialog OK", "run 3");
    }

    [Fact]
    public void AnEventIsLockedBelowItsLevelAndTheLastOpportunityPaysTheBonus()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            GameController.core.account.level = 6;
            Session.Do("call UIWorldMgr OnEventBtnClick", "run 1", "call UIEventGrid#12 OnClick");
            Assert.Contains("Content: Unlock at level 15", Session.Show("Dialog"));
            // The row is changed while the game runs, through Application.persistentDataPath,
            // which Session.Start pointed at this session's directory. A count of 1 leaves event 3
            // one opportunity.
            Session.Query(Application.persistentDataPath, "PlayerData", "update Events set count = 1 where id = 3");
            // The first click on grid 11 is cancelled and the second is confirmed, and only the
            // confirmed one enters scene Event3.
            Session.Do("call Dialog OK", "call UIEventGrid#11 OnClick", "call Dialog Cancel", "call UIEventGrid#11 OnClick", "call Dialog OK", "run 3", "scene");
            Assert.Contains("scene: Event3", Session.Output);
            Session.Do("call SpawnFriendUI#4 Release", "call SpawnFriendUI#5 Release", "run 3000", "call CombatResult ExitCombat", "run 2", "call UIWorldMgr OnEventBtnClick", "run 1");
            Assert.Contains("Event3/Counter: Opportunities:0", Session.Show("UIEventPanel"));
            Session.Quit();
        });
        // done comes back from the database as text, so it is compared with "1" rather than a
        // number.
        Assert.Equal(new object[] { 0, 1, "1", 10000 }, Session.Query(dir, "PlayerData", "select count, totalCount, done, (select money from Asset) from Events where id = 3")[0]);
        Assert.Equal(7, Session.Query(dir, "PlayerData", "select num from Object where id = 102")[0][0]);
    }

    [Fact]
    public void SurvivalPaysForKillsAndAnEscortPaysItsBonusLessItsLosses()
    {
        string survival = Session.NewDataDir();
        Session.Run(survival, () =>
        {
            // Grid 1 leads to Events id 1, the survival event. Enemies are cleared after run 700,
            // and the battle ends by the friendly station falling, which still counts as Finished
            // with a 200 bonus.
            EnterEvent(1);
            Session.Do("run 700");
            foreach (BaseCharacterUnit unit in Units(BattleManager.instance.enemyRoot))
            {
                unit.info.baseAttribute.hp = 0;
            }
            Session.Do("run 2");
            BattleManager.instance.friendStation.info.baseAttribute.hp = 0;
            Session.Do("run 2");
            Assert.Contains("Result: Finished", Session.Show("CombatResult"));
            Assert.Contains("Bonus: Rewards：200", Session.Show("Event1Settlement"));
            Session.Quit();
        });
        // Afterwards Events id 1 has count 2 and money is 5200.
        Assert.Equal(new object[] { 2, 5200 }, Session.Query(survival, "PlayerData", "select count, (select money from Asset) from Events where id = 1")[0]);
        string escort = Session.NewDataDir();
        Session.Run(escort, () =>
        {
            // Grid 6 leads to Events id 2, the escort event. One friendly unit is lost before the
            // enemy station falls, leaving count 2 and money 8900.
            EnterEvent(6);
            Session.Do("call SpawnFriendUI#1 Release", "run 2");
            Units(BattleManager.instance.friendRoot)[0].info.baseAttribute.hp = 0;
            Session.Do("run 2");
            BattleManager.instance.enemyStation.info.baseAttribute.hp = 0;
            Session.Do("run 2");
            Session.Quit();
        });
        Assert.Equal(new object[] { 2, 8900 }, Session.Query(escort, "PlayerData", "select count, (select money from Asset) from Events where id = 2")[0]);
        // With the bonus cut to 50, the same single loss shows 0 remaining. Money stays at 8900,
        // so nothing is paid once the losses use up the bonus.
        Session.Query(escort, "PlayerData", "update Events set bonus = @p0 where id = 2", 50);
        Session.Run(escort, () =>
        {
            EnterEvent(6);
            Session.Do("call SpawnFriendUI#1 Release", "run 2");
            Units(BattleManager.instance.friendRoot)[0].info.baseAttribute.hp = 0;
            Session.Do("run 2");
            Assert.Contains("Bonus: Remaining：0", Session.Show("Event1Settlement"));
            BattleManager.instance.enemyStation.info.baseAttribute.hp = 0;
            Session.Do("run 2");
            Session.Quit();
        });
        Assert.Equal(8900, Session.Query(escort, "PlayerData", "select money from Asset")[0][0]);
    }
}
