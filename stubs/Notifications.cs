// Stand-in for the device's local notification service (the plugin NotificationPluginHelper hands
// its reminders to). Plain replacement: it keeps and prints the reminders it is given and forgets
// them when asked to clear.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public static readonly List<string> Scheduled = new List<string>();

    public static void Schedule(int id, string title, string message, DateTime date, bool repeatDaily)
    {
        Scheduled.Add("#" + id + " " + title + ": " + message + " at " + date.ToString("yyyy-MM-dd HH:mm") + (repeatDaily ? ", daily" : ""));
        Debug.Log("Notification: scheduled " + Scheduled[Scheduled.Count - 1]);
    }

    public static void ClearAll()
    {
        Scheduled.Clear();
        Debug.Log("Notification: cleared");
    }
}
