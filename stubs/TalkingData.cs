// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, TDGAItem).
// Plain replacement: it prints what the game reports instead of sending it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Writes each analytics call as one line to the Unity log; OnEvent formats its values as key=value
/// pairs joined by spaces.
/// </summary>
public static class TalkingDataGA
{
    public static void OnStart(string appId, string channel)
    {
        Debug.Log("TalkingData: start " + appId + " " + channel);
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingData: end");
    }

    public static void OnEvent(string eventId, Dictionary<string, object> values)
    {
        List<string> parts = new List<string>();
        foreach (KeyValuePair<string, object> kv in values)
        {
            parts.Add(kv.Key + "=" + kv.Value);
        }
        Debug.Log("TalkingData: event " + eventId + " " + string.Join(" ", parts.ToArray()));
    }
}

public class TDGAAccount
{
    private string accountId;

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TalkingData: account " + accountId);
        return new TDGAAccount { accountId = accountId };
    }

    public void SetAccountName(string accountName)
    {
        Debug.Log("TalkingData: account " + accountId + " name " + accountName);
    }

    public void SetLevel(int level)
    {
        Debug.Log("TalkingData: account " + accountId + " level " + level);
    }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int number, double price)
    {
        Debug.Log("TalkingData: purchase " + item + " x" + number + " " + price);
    }
}
