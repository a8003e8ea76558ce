/*
 * Follows the newbie guide and other world-level services across sessions that share one data
 * directory. Guide progress is saved as a row holding the step and a finished flag, and reminders
 * are scheduled on pause. The login and level reports are read from the console output. Rows are
 * read after each Session.Run, and the next session starts from them.
 */
using Xunit;

public class GuideTests
{
    [Fact]
    public void TheGuideOpensAtItsProgressMovesOnRestartsUnfinishedAndSkipEndsItForGood()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Assert.Contains("Guide step 1 of 3", Session.Show("UIGameNewbieGuide"));
            Session.Do("call NewbieGuideNode Finish", "run 1");
            string shown = Session.Show("UIGameNewbieGuide");
            Assert.Contains("Guide step 2 of 3", shown);
            Assert.DoesNotContain("Guide step 1", shown);
            Session.Quit();
        });
        // Finishing step 1 saves the row (1, "0"), yet the next session opens at step 1 again
        // because the guide is unfinished.
        Assert.Equal(new object[] { 1, "0" }, Session.Query(dir, "PlayerData", "select * from NewbieGuide")[0]);
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Assert.Contains("Guide step 1 of 3", Session.Show("UIGameNewbieGuide"));
            // Skip asks for confirmation first. OK ends the guide and saves (3, "1"), so a later
            // session shows no step.
            Session.Do("call UIGameNewbieGuide Skip");
            Assert.Contains("Skip Guide", Session.Show("UIGameNewbieGuide"));
            Session.Do("call Dialog OK", "run 1");
            Assert.DoesNotContain("Guide step", Session.Show("UIGameNewbieGuide"));
            Session.Quit();
        });
        Assert.Equal(new object[] { 3, "1" }, Session.Query(dir, "PlayerData", "select * from NewbieGuide")[0]);
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            Assert.DoesNotContain("Guide step", Session.Show("UIGameNewbieGuide"));
            Session.Quit();
        });
    }

    [Fact]
    public void FinishingTheLastStepEndsTheGuide()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            // Three Finish calls with no run between them still reach the last step and save the
            // guide as done.
            Session.Do("call NewbieGuideNode Finish", "call NewbieGuideNode Finish", "call NewbieGuideNode Finish");
            Session.Quit();
        });
        Assert.Equal(new object[] { 3, "1" }, Session.Query(dir, "PlayerData", "select * from NewbieGuide")[0]);
    }

    [Fact]
    public void PauseSchedulesTheDailyReminderAndOneForAFreshlyRefreshedMarketResumeClearsThem()
    {
        Session.Run(Session.NewDataDir(), () =>
        {
            Session.StartInWorld();
            // Refreshing shop 0 starts the market timer, which adds a second reminder beside the
            // daily one. Only the date of now plus four hours is compared.
            GameController.core.objShopList[0].RefreshList(true);
            Session.Do("pause");
            Assert.Equal(2, LocalNotification.Scheduled.Count);
            Assert.Contains("market can be refresh now! at " + System.DateTime.Now.AddHours(4).ToString("yyyy-MM-dd"), LocalNotification.Scheduled[0]);
            Assert.Matches("time to fight!!! at .*, daily$", LocalNotification.Scheduled[1]);
            Session.Do("resume");
            Assert.Empty(LocalNotification.Scheduled);
            Session.Quit();
        });
    }

    [Fact]
    public void ALoginReportsTheNamedAccountAndALevelGainedReachesIt()
    {
        string dir = Session.NewDataDir();
        // The first session stores the name Ada, so the second skips the welcome step in
        // StartInWorld and reports the stored name with the user id.
        Session.Run(dir, () => { Session.StartInWorld("Ada"); Session.Quit(); });
        Session.Run(dir, () =>
        {
            Session.StartInWorld();
            string id = GameController.core.account.userId;
            Assert.Contains("TalkingData: account " + id + " name Ada", Session.Output);
            // 90 exp is enough for level 2, which is reported after one run.
            GameController.core.account.AddExp(90);
            Session.Do("run 1");
            Assert.Contains("TalkingData: account " + id + " level 2", Session.Output);
            Session.Quit();
        });
    }
}
