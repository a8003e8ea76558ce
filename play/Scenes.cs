// Lays out each scene the game loads, as Unity's scene files would.
using UnityEngine;

public static partial class Scenes
{
    public static void Lay(string name)
    {
        Debug.Log("scene loaded: " + name);
        switch (name)
        {
            case "Login":
                LoginScene.Lay();
                break;
            case "World":
                WorldScene.Lay();
                break;
        }
    }
}
