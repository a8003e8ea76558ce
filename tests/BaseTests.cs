/*
 * Tests the base screens. Each test starts a session on a new data directory, drives the UI with
 * command lines and checks the shown text, then after Quit checks the saved PlayerData through
 * Scalar or Session.Query. A new directory's money stays at 5000 in the last test, which makes
 * only refused requests, and the money checks here subtract shown costs from that amount.
 */
using Xunit;

public class BaseTests
{
    /// <summary>
    /// Returns the first column of the first row. A query with no rows throws on the index.
    /// </summary>
    static object Scalar(string dir, string sql)
    {
        return Session.Query(dir, "PlayerData", sql)[0][0];
    }

    [Fact]
    public void ResearchActivatesAUnitAndSpendsTheShownCost()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // Unit 1 is raised to level 5 first. Researching unit 3 then spends the shown 800,
            // leaving 5000 - 800 = 4200 money.
            GameController.core.gameResources.GetCharacterItem(1).info.level = 5;
            Session.Do("call UIWorldMgr OnRDCenterBtnClick", "run 20", "call UI_RD_Center ClickCharacterGrid 1", "call UI_RD_Center ClickCharacterGrid 3", "run 5");
            string shown = Session.Show("UI_RD_Center");
            Assert.DoesNotContain("Armor Alloy", shown);
            Assert.Contains("Unit/Level: Unactivated", shown);
            Assert.Contains("Cost: 800 | 50", shown);
            Assert.Contains("Steel Plate", shown);
            Session.Do("call UI_RD_Center UpgradeCharacter", "run 5");
            Assert.Contains("Unit/Level: 1", Session.Show("UI_RD_Center"));
            Session.Quit();
        });
        Assert.Equal(1, Scalar(dir, "select level from CharacterInfo where id = 3"));
        Assert.Equal(4200, Scalar(dir, "select money from Asset"));
        Assert.Equal(8, Scalar(dir, "select num from Object where id = 101"));
    }

    [Fact]
    public void ArmySetupMovesUnitsBetweenBattleAndRestAndSavesTheArmy()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // Labels #5 and #4 go to rest and unit 8 goes to battle. The rest list shows the Tank,
            // and the saved army reads 1,2,5,8,.
            Session.Do("call UIWorldMgr OnArmyBtnClick", "run 20", "call CharacterUILabel_2#5 ToRest", "call CharacterUILabel_2#4 ToRest",
                "call UIArmySettingPanel ClickCharacterByIdToBattle 8", "run 2");
            Assert.Contains("Rest/RestUnit(Clone)/Info: Tank", Session.Show("UIArmySettingPanel"));
            Session.Do("call UIArmySettingPanel SaveChange");
            Session.Quit();
        });
        Assert.Equal("1,2,5,8,", Scalar(dir, "select army from Commander where id = 0"));
    }

    [Fact]
    public void ACommanderIsActivatedAndOneOfItsSkillsRaised()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Session.Do("call UIWorldMgr OnCommanderBtnClick", "run 2", "call CommanderUILabel#2 OnClick");
            Assert.Contains("UICommanderPanel/Cost: Oil:300 Iron:300 Rare:50 Money:1000", Session.Show("UICommanderPanel"));
            // Money falls from 5000 to 3000 over the activation and the skill raise, 1000 of it
            // the shown commander cost. The saved row then has level 1, its second skill at 2 and
            // activateSt 1.
            Session.Do("call UICommanderPanel UpgradeCommander", "run 1", "call SkillGrid#2 OnClick", "call UICommanderPanel UpgradeSkill", "run 1");
            Assert.Contains("Level: Lv.2", Session.Show("UICommanderPanel"));
            Session.Do("call UIWorldMgr OnArmyBtnClick", "run 20", "call UIArmySettingPanel MoveToNextCommander", "call UIArmySettingPanel SelectCommander");
            Assert.Equal(1, GameController.core.account.currCommand);
            Session.Do("run 20", "call UIArmySettingPanel MoveToNextCommander", "run 1", "call UIArmySettingPanel MoveToNextCommander", "run 20");
            Assert.Contains("UIArmySettingPanel/Name: Elena Voss", Session.Show("UIArmySettingPanel"));
            Session.Quit();
        });
        Assert.Equal("1|3,1;4,2;5,1;9,1;|1", string.Join("|", Session.Query(dir, "PlayerData", "select level, skills, activateSt from Commander where id = 1")[0]));
        Assert.Equal(3000, Scalar(dir, "select money from Asset"));
        Assert.Equal(2, Scalar(dir, "select num from Object where id = 117"));
    }

    [Fact]
    public void AnEnhancementRaisesEveryUnitOfItsArmour()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // Level 10 opens the equipment screen. One enhancement costs the shown 300 (5000 - 300
            // = 4700) and raises every unit of defense type 1, unit 4 among them, to level 2,
            // while type 2 stays at 1.
            GameController.core.account.level = 10;
            Session.Do("call UIWorldMgr OnEquipmentBtnClick", "run 2");
            Assert.Contains("Light_hp/Cost: Oil:50 Iron:100 Rare:10 Money:300", Session.Show("UI_EquipmentPane"));
            Session.Do("call CharacterEhUILabel#1 UpgradeEnhanceLevel", "run 1");
            Assert.Contains("Light_hp/Level: 2", Session.Show("UI_EquipmentPane"));
            Assert.Equal(2, GameController.core.gameResources.GetCharacterItem(4).info.hpEnLv);
            Session.Quit();
        });
        Assert.Equal("1:2,2:1", string.Join(",", Session.Query(dir, "PlayerData", "select distinct defenseTyp, hpEhlevel from CharacterInfo").ConvertAll(r => r[0] + ":" + r[1])));
        Assert.Equal(4700, Scalar(dir, "select money from Asset"));
    }

    [Fact]
    public void TheBackpackListsOwnedItemsByTypeAndSelectsTheFirst()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            // The backpack selects Steel Plate, leaves out Medical Kit and lists Engine Part
            // before Tactics Manual. Grid #4 then shows its description.
            Session.Do("call UIWorldMgr OnBagBtnClick", "run 30");
            string shown = Session.Show("Backpack");
            Assert.Contains("ObjInfoUI/Name: Steel Plate", shown);
            Assert.DoesNotContain("Medical Kit", shown);
            Assert.True(shown.IndexOf("Engine Part") < shown.IndexOf("Tactics Manual"));
            Session.Do("call ObjUIGrid#4 OnClick");
            Assert.Contains("ObjInfoUI/Describe: Upgrades buff skills.", Session.Show("ObjInfoUI"));
            Session.Quit();
        });
    }

    [Fact]
    public void ProducedUnitsJoinTheStockAfterTheirTimeEvenWhileTheGameIsClosed()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // Level 4 opens the machine screen. Two Jeeps at the shown 60 money each leave 5000 -
            // 120 = 4880.
            GameController.core.account.level = 4;
            Session.Do("call UIWorldMgr OnMachineBtnClick", "run 2");
            Assert.Contains("Make/Cost: Oil:15 Iron:30 Rare:2 Money:60", Session.Show("UI_CharacterMakePane"));
            Session.Do("type UI_CharacterMakePane numInput 2", "call UI_CharacterMakePane Make", "run 2");
            Assert.Contains("Make/Queue: Jeep x2", Session.Show("UI_CharacterMakePane"));
            Session.Quit();
        });
        Assert.Equal("5,2;|1|200|4880", string.Join("|", Session.Query(dir, "PlayerData", "select queue, activate, gold, money from CharacterMaker, Asset where id = 2")[0]));
        // Moving clearTime back by 45 in the saved data stands for time passing while the game is
        // closed. The next session empties the queue, and unit 5's count reads 17.
        Session.Query(dir, "PlayerData", "update CharacterMaker set clearTime = clearTime - 45 where id = 2");
        Session.Run(dir, () => { Session.StartInWorld(); Session.Do("run 5"); Session.Quit(); });
        Assert.Equal("|17", string.Join("|", Session.Query(dir, "PlayerData", "select queue, num from CharacterMaker, CharacterInfo where CharacterMaker.id = 2 and CharacterInfo.id = 5")[0]));
    }

    [Fact]
    public void RefusedUpgradesAndOrdersSpendNothing()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // At the starting level neither the infantry screen nor the equipment screen opens.
            Session.Do("call UIWorldMgr OnInfantryBtnClick", "call UIWorldMgr OnEquipmentBtnClick", "run 1");
            Assert.Null(UnityEngine.Object.FindObjectOfType<UI_CharacterMakePane>());
            Assert.Null(UnityEngine.Object.FindObjectOfType<UI_EquipmentPane>());

            Session.Do("call UIWorldMgr OnRDCenterBtnClick", "run 20", "call UI_RD_Center ClickCharacterGrid 1", "call UI_RD_Center UpgradeCharacter");
            Assert.Contains("can not exceed player level", Session.Show("Dialog"));
            GameController.core.account.level = 30;
            // With the player at 30, unit 2 at level 21 is refused as being at the highest level.
            GameController.core.gameResources.GetCharacterItem(2).info.level = 21;
            Session.Do("call UI_RD_Center ClickCharacterGrid 2", "call UI_RD_Center UpgradeCharacter");
            Assert.Contains("Has reached the highest level", Session.Show("Dialog"));
            Session.Do("call UI_RD_Center ClickCharacterGrid 8", "call UI_RD_Center UpgradeCharacter", "call UI_RD_Center UpgradeCharacter");
            Assert.Contains("Title: Not Enough", Session.Show("Dialog"));

            // Setting the first skill of commander 0 to the maximum makes the skill raise refused.
            GameController.core.gameResources.commanders[0].skillinfoList[0].level = GlobalDefine.COMMANDER_SKILL_LEVEL_MAX;
            Session.Do("call UIWorldMgr OnCommanderBtnClick", "run 2", "call SkillGrid#1 OnClick", "call UICommanderPanel UpgradeSkill");
            Assert.Contains("Has reached the highest level", Session.Show("Dialog"));

            Session.Do("call UIWorldMgr OnEquipmentBtnClick", "run 2");
            // The level drops to 1 after the equipment screen is open, so the screen stays and
            // only the enhancement is refused.
            GameController.core.account.level = 1;
            Session.Do("call CharacterEhUILabel#1 UpgradeEnhanceLevel");
            Assert.Contains("cannot exceed the player level", Session.Show("Dialog"));

            GameController.core.account.level = 4;
            // An order of 1000 units is refused as unaffordable, which leaves maker 1's queue
            // empty.
            Session.Do("call UIWorldMgr OnInfantryBtnClick", "run 2", "type UI_CharacterMakePane numInput 1000", "call UI_CharacterMakePane Make");
            Assert.Contains("Title: Not Enough", Session.Show("Dialog"));
            Session.Quit();
        });
        Assert.Equal(2750, Scalar(dir, "select money from Asset"));
        Assert.Equal(1, Scalar(dir, "select hpEhlevel from CharacterInfo where id = 1"));
        Assert.Equal("", Scalar(dir, "select queue from CharacterMaker where id = 1"));
    }

    [Fact]
    public void TheTopCommanderLevelAndOrdersOfFewerThanOneUnitAreRefused()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Session.Do("call UIWorldMgr OnCommanderBtnClick", "run 2");
            // A commander at level 21 is refused, as unit level 21 was above. A quantity of -100
            // brings the request for a quantity, and money stays at 5000.
            GameController.core.gameResources.commanders[0].info.level = 21;
            Session.Do("call CommanderUILabel#1 OnClick", "call UICommanderPanel UpgradeCommander");
            Assert.Contains("Has reached the highest level", Session.Show("Dialog"));
            GameController.core.account.level = 4;
            Session.Do("call UIWorldMgr OnInfantryBtnClick", "run 2", "type UI_CharacterMakePane numInput -100", "call UI_CharacterMakePane Make");
            Assert.Contains("Please input the quantity", Session.Show("Dialog"));
            Session.Quit();
        });
        Assert.Equal(5000, Scalar(dir, "select money from Asset"));
        Assert.Equal("", Scalar(dir, "select queue from CharacterMaker where id = 1"));
    }
}
