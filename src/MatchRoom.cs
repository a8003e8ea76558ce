using System;
using System.Collections.Generic;
using UnityEngine;

public class MatchRoom : MonoBehaviour
{
    public static MatchRoom Instance;
    public List<NetworkPlayer> players = new List<NetworkPlayer>();
    public NetworkPlayer localPlayer;

    private void Awake()
    {
        Instance = this;
    }

    public NetworkPlayer GetPlayer(int flag)
    {
        return players.Find(p => p.flag == flag);
    }

    public void Init(List<string> users, Action onReady)
    {
    }
}
