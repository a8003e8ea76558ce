/*
 * Boot tests run the game in one or more sessions over a fresh data directory, then check the
 * console output, the purchase manager and the PlayerData database. They cover a first boot, a
 * restart on the same directory, and an account whose nickname was cleared in the database between
 * sessions.
 */
using System;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootReachesLoginWithTheProductsOfMainData()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () =>
        {
            Session.Start();
            Session.Do("run 120", "scene");
            Assert.Contains("scene: Login", Session.Output);
            // The purchase list must hold these four SKUs in exactly this order, since
            // Assert.Equal compares the arrays element by element.
            Assert.Equal(new[] { "diamond_60", "diamond_330", "diamond_700", "diamond_1500" },
                GameController.core.purchaseMgr.getPurchaseList().ConvertAll(p => p.sku).ToArray());
            Assert.DoesNotContain("Error:", Session.Output);
            Session.Quit();
        });
    }

    [Fact]
    public void ASecondStartKeepsThePlayerDataAndCopiesMainDataAgain()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () => { Session.Start(); Session.Do("run 120"); Session.Quit(); });
        // The user id from the first session is read straight from PlayerData so that the same row
        // can be checked again after the restart.
        string userId = (string)Session.Query(dir, "PlayerData", "select v_userId from tbl_StoredUserIdPassworld")[0][0];
        Session.Run(dir, () =>
        {
            Session.Start();
            Session.Do("run 120");
            // On the second start only MainData is copied again; the existing PlayerData is kept,
            // which the single matching row after this session confirms.
            Assert.DoesNotContain("PlayerData.db to", Session.Output);
            Assert.Contains("MainData.db to", Session.Output);
            Session.Quit();
        });
        Assert.Single(Session.Query(dir, "PlayerData", "select v_userId from tbl_StoredUserIdPassworld where v_userId = @p0", userId));
    }

    [Fact]
    public void AnAccountSavedWithoutANicknameLogsInAndIsAskedForOne()
    {
        string dir = Session.NewDataDir();
        Session.Run(dir, () => { Session.StartInWorld(); Session.Quit(); });
        // The nickname is cleared in the database while no session runs, so the next start meets
        // an account without one.
        Session.Query(dir, "PlayerData", "update tbl_Account set v_nickName = NULL");
        Session.Run(dir, () =>
        {
            Session.StartInWorld("Bo");
            Assert.Contains("Name: Bo", Session.Show("PlayerUI"));
            Session.Quit();
        });
    }
}
