using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGameConsole : MonoBehaviour
{
    private static UIGameConsole instance;
    private static List<string> messages = new List<string>();

    public Text text;
    public int maxLines = 5;

    private void Awake()
    {
        instance = this;
        messages.Clear();
    }

    public static void AddMessage(string message)
    {
        Debug.Log(message);
        messages.Add(message);
        if (instance != null)
        {
            if (messages.Count > instance.maxLines)
            {
                messages.RemoveAt(0);
            }
            instance.text.text = string.Join("\n", messages.ToArray());
        }
    }
}
