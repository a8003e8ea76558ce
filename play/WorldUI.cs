// The World's UI under UIMgr (state 1): kept across scenes.
using UnityEngine;
using static Layout;

public static partial class WorldUI
{
    public static void Lay(Transform root)
    {
    }
}
