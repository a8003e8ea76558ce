/*
 * Outside standalone battles, makes one player label under listRoot for each match room player
 * whose flag equals playerFlag, giving it the player's info and the flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateBattlePlayerList : MonoBehaviour
{
    public int playerFlag;
    public Transform listRoot;
    public UILabel_PLayer labelPrefab;

    // Use this for initialization
    private void Start()
    {
        if (BattleManager.state != BattleManagerState.Standalone)
        {
            CreatePlayerList();
        }
    }

    private void CreatePlayerList()
    {
        List<NetworkPlayer> list = MatchRoom.Instance.players;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].flag != playerFlag) continue;
            UILabel_PLayer label = Instantiate(labelPrefab);
            label.Init(list[i].playerInfo, listRoot, playerFlag);
        }
    }
}
