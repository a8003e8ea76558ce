/*
 * One match participant: its flag, whether it is local, and its profile, commander and army.
 */
using System.Collections.Generic;

public class NetworkPlayer
{
    public int flag;
    public bool islocalPlayer;
    public Net_PlayerInfo playerInfo;
    public Net_PlayerInfo commanderinfo;
    public List<Net_CharacterInfo> army = new List<Net_CharacterInfo>();

    public Net_CharacterInfo GetCharacter(int id)
    {
        // Returns null when the army has no entry with that id.
        return army.Find(c => c.id == id);
    }

    public void SpawnCharacter(int id)
    {
        // Only a Spawn battle message with the id is sent; nothing is created here.
        BattleMessageHandler.Instance.SendBattleMsg(Battlemsg_ID.Spawn, id);
    }
}
