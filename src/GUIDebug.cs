/*
 * Static logging helper that passes messages to Unity's Debug.Log.
 */
using UnityEngine;

public class GUIDebug
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
