/*
 * Runs arena matchmaking. SearchGame checks readiness, the server connection and rank eligibility,
 * then asks the server to search, shows the waiting view and stores ranked or training mode. The
 * server's reply arrives through the event module in searchGameResult. That method either builds
 * the player list and hands it to MatchRoom, or hides the waiting view and returns BattleManager
 * to Idle. MatchRoom calls EnterBattle back, which applies the stored mode and loads the network
 * battle scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIArenaPanel : Singleton<UIArenaPanel>
{
    public UIWaitForMatch waitForMatch;

    /// <summary>
    /// Mode chosen by the last SearchGame; it is applied to BattleManager only in EnterBattle.
    /// </summary>
    private BattleManagerState mode = BattleManagerState.Rank;
    private bool enterBattle;
    private static System.Action dt;
    /// <summary>
    /// True from a sent search request until searchGameResult handles a reply. While it is set,
    /// further searches only show a warning.
    /// </summary>
    public bool searching;

    void Start()
    {
        // The handler is registered by the string searchGameResult, which matches the method name
        // below.
        dscore.EventModule.registerOut("searchGameResult", this, "searchGameResult");
    }

    void OnDestroy()
    {
        dscore.EventModule.deregisterOut(this);
    }

    public void BattleStart(List<string> users)
    {
        MatchRoom.Instance.Init(users, EnterBattle);
    }

    public void SearchGame(bool rank)
    {
        if (!searching)
        {
            if (!BattleManager.IsReady)
                return;

            if (!GameController.core.serverConnected)
            {
                // When offline, offers to return to the Login scene and reset the UI state; no
                // search is sent.
                Dialog.ShowConfirmCancelPane("Disconnected", "Could not connect to the server,do you want to restart?", () => {
                    Singleton<SceneLoader>.instance.Load("Login", false);
                    Singleton<UIMgr>.instance.SetUIState(0);
                }, null, "OK", "Cancel");
                return;
            }

            // Ranked search needs account level 30 or above; lower accounts return without a
            // message.
            if (rank && GameController.core.account.level < GlobalDefine.DisableLimit.ARENA_RANK)
                return;

            dscore.EventModule.fireIn("searchGame", GameController.core.account.userId);
            waitForMatch.Show(2);
            BattleManager.state = BattleManagerState.Waiting;

            // The mode is only stored here and takes effect when EnterBattle runs.
            if (rank)
            {
                mode = BattleManagerState.Rank;
            }
            else
            {
                mode = BattleManagerState.Training;
            }
            searching = true;
        }
        else
        {
            Dialog.Instance.LogWarning("Hold on ...");
        }


    }

    public void CancelSearchGame()
    {
        waitForMatch.Hide();
        BattleManager.state = BattleManagerState.Idle;
        if (GameController.core.serverConnected)
        {
            dscore.EventModule.fireIn("cancelSearchGame");
        }
        else
        {
            // Without a server there is no cancel reply to wait for, so the canceled result is
            // applied locally.
            searchGameResult(3, null);
        }

    }

    public void searchGameResult(byte retcode, string data)
    {
        switch (retcode)
        {
            case 0:
                // Success data is a comma-separated list of player ids. Empty entries are dropped,
                // so "a,,b" gives two players.
                string[] players = data.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                List<string> users = new List<string>();
                for (int i = 0; i < players.Length; i++)
                {
                    users.Add(players[i]);
                }
                Debug.Log("Player count：" + users.Count);
                BattleStart(users);
                break;
            case 1:
                Dialog.Instance.LogWarning("search failed");
                waitForMatch.Hide();
                BattleManager.state = BattleManagerState.Idle;
                break;
            case 2:
                Dialog.Instance.LogWarning("search timeout");
                waitForMatch.Hide();
                BattleManager.state = BattleManagerState.Idle;
                break;
            case 3:
                Dialog.Instance.LogWarning("search canceled");
                waitForMatch.Hide();
                BattleManager.state = BattleManagerState.Idle;
                break;
        }

        // Cleared for every return code, including codes not handled above.
        searching = false;
    }

    public void EnterBattle()
    {
        // Logging reads players 0 and 1 and the first army entry of each, so it expects two
        // players with at least one unit each.
        Debug.Log("commander skills：" + MatchRoom.Instance.players[0].commanderinfo.skill);
        Debug.Log("commander skills：" + MatchRoom.Instance.players[1].commanderinfo.skill);
        Debug.Log("army skill level：" + MatchRoom.Instance.players[0].army[0].level);
        Debug.Log("army skill level：" + MatchRoom.Instance.players[1].army[0].level);

        BattleManager.state = mode;
        Singleton<SceneLoader>.instance.Load("Network1V1", true);
    }
}
