/*
 * The two players of an arena match. Init makes one NetworkPlayer per id (flag 1 for the first),
 * marks the local one and sends the local player's name, level, commander and army as a room
 * message; once every player's message has come back, it calls onReady.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class MatchRoom : MonoBehaviour
{
    public static MatchRoom Instance;
    public List<NetworkPlayer> players = new List<NetworkPlayer>();
    public NetworkPlayer localPlayer;
    private Action onReady;

    private void Awake()
    {
        Instance = this;
        // Room messages reach onReceiveMsg through this subscription, so it has to exist before
        // Init sends anything.
        dscore.EventModule.registerOut("onReceiveMsg", this, "onReceiveMsg");
    }

    public NetworkPlayer GetPlayer(int flag)
    {
        return players.Find(p => p.flag == flag);
    }

    public void Init(List<string> users, Action onReady)
    {
        dscore.Account account = GameController.core.account;
        this.onReady = onReady;
        players.Clear();
        for (int i = 0; i < users.Count; i++)
        {
            NetworkPlayer player = new NetworkPlayer();
            // Flags follow list order from 1; for users ["a", "b"] with local user "b", b gets
            // flag 2 and PLAYER_FLAG becomes 2.
            player.flag = i + 1;
            // The local player is found by the account's userId, and the list must contain it,
            // since localPlayer.flag is read right after the loop.
            player.islocalPlayer = users[i] == account.userId;
            // Only the id is known at first; commanderinfo stays null until that player's info
            // message arrives, which is what the readiness check tests.
            player.playerInfo = new Net_PlayerInfo { id = users[i] };
            players.Add(player);
            if (player.islocalPlayer)
            {
                localPlayer = player;
            }
        }
        GlobalDefine.PLAYER_FLAG = localPlayer.flag;

        Commander commander = GlobalDefine.SELECTED_COMMANDER;
        NetworkPlayer info = new NetworkPlayer();
        info.playerInfo = new Net_PlayerInfo { id = account.userId, name = account.nickName, level = account.level };
        info.commanderinfo = new Net_PlayerInfo { level = commander.info.level, skill = commander.info.skillsStr };
        foreach (CharacterItem c in commander.army)
        {
            info.army.Add(new Net_CharacterInfo { id = c.info.id, level = c.info.level, attEh = c.info.attEnLv, defenceEh = c.info.defEnLv, hpEh = c.info.hpEnLv });
        }
        // The local profile, commander and army go out as JSON inside a PlayerInfo room message.
        dscore.EventModule.fireIn("sendMsg", new BattleMessage { netId = account.userId, id = Battlemsg_ID.PlayerInfo, data = JsonMapper.ToJson(info) }.ToString());
    }

    public void onReceiveMsg(string msg)
    {
        BattleMessage message = BattleMessage.Parse(msg);
        NetworkPlayer player = players.Find(p => p.playerInfo.id == message.netId);
        // Other kinds of message, and senders not in this room, are ignored.
        if (message.id != Battlemsg_ID.PlayerInfo || player == null)
        {
            return;
        }
        NetworkPlayer info = JsonMapper.ToObject<NetworkPlayer>((string)message.data);
        player.playerInfo = info.playerInfo;
        player.commanderinfo = info.commanderinfo;
        player.army = info.army;
        // The room is ready once every player has a commanderinfo.
        if (onReady != null && players.TrueForAll(p => p.commanderinfo != null))
        {
            Action ready = onReady;
            // onReady is cleared before it runs, so later info messages cannot fire it a second
            // time.
            onReady = null;
            ready();
        }
    }
}
