// Stand-in for the floating combat text asset (bl_HUDText, bl_Guidance).
// Plain replacement: it prints each text it is asked to float instead of drawing it.
using UnityEngine;

public enum bl_Guidance
{
    Up,
    Down,
    Left,
    Right,
    LeftUp,
    RightUp,
    LeftDown,
    RightDown,
    Static
}

public class bl_HUDText : MonoBehaviour
{
    public void NewText(string text, Transform trans, Color color, int size, bl_Guidance guidance)
    {
        Debug.Log("HUDText: " + text + " at " + trans.name);
    }
}
