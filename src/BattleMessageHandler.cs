/*
 * Room messages of the network battle. Start tells the server the map is loaded and syncs the
 * health of the local player's units every second. A received message spawns a player's unit
 * (named by the sender's id and the spawn count), sets a unit's health, shows a chat line,
 * releases a skill or hands the battle to the other player when one quits. Leaving the battle gives
 * the standalone battles their player flag back.
 */
using System.Collections;
using dscore;
using UnityEngine;

public class BattleMessageHandler : MonoBehaviour
{
    public static BattleMessageHandler Instance;

    public event m_EventHandler<BattleMessage> chatEvent;
    private int spawned;

    private void Awake()
    {
        Instance = this;
        EventModule.registerOut("onReceiveMsg", this, "onReceiveMsg");
    }

    private void Start()
    {
        if (BattleManager.IsNetBattle)
        {
            EventModule.fireIn("gameMapLoaded");
            StartCoroutine(SyncHp());
        }
    }

    private void OnDestroy()
    {
        GlobalDefine.PLAYER_FLAG = GlobalDefine.Flags.FRIEND;
        EventModule.deregisterOut(this);
    }

    public void SendBattleMsg(Battlemsg_ID id, object data)
    {
        EventModule.fireIn("sendMsg", new BattleMessage { netId = GameController.core.account.userId, id = id, data = data }.ToString());
    }

    public void onReceiveMsg(string msg)
    {
        BattleMessage message = BattleMessage.Parse(msg);
        NetworkPlayer player = MatchRoom.Instance.players.Find(p => p.playerInfo.id == message.netId);
        string[] data = message.data.ToString().Split(',');
        switch (message.id)
        {
            case Battlemsg_ID.SyncHp:
                BaseCharacter character = BattleManager.instance.GetFieldCharacter(data[0]);
                if (character != null && !character.player.islocalPlayer)
                {
                    character.SetHp(float.Parse(data[1]));
                }
                break;
            case Battlemsg_ID.Chat:
                if (chatEvent != null)
                {
                    chatEvent(message);
                }
                break;
            case Battlemsg_ID.Spawn:
                BattleManager.instance.SpawnCharacter(int.Parse(data[0]), player, message.netId + "_" + ++spawned);
                break;
            case Battlemsg_ID.Skill:
                EventModule.fireOut("onReleaseSkill", message.data);
                break;
            case Battlemsg_ID.Quit:
                EventModule.fireOut("onPlayerQuit", player);
                break;
        }
    }

    IEnumerator SyncHp()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            foreach (BaseCharacter character in BattleManager.instance.allCharacter.ToArray())
            {
                if (character.player != null && character.player.islocalPlayer)
                {
                    character.SyncHp();
                }
            }
        }
    }
}
