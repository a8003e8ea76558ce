// Lays out each scene the game loads, as Unity's scene files would.
using UnityEngine;

public static partial class Scenes
{
    public static void Lay(string name)
    {
        Debug.Log("scene loaded: " + name);
        // A name not listed is logged and nothing is laid out.
        switch (name)
        {
            case "Login":
                LoginScene.Lay();
                break;
            case "World":
                WorldScene.Lay();
                break;
            // These nine province scenes all share the one province battle layout.
            case "Common001": case "Common002": case "Common003": case "Rock001": case "Rock002": case "Rock003":
            case "Winter001": case "Winter002": case "Winter003":
                BattleScene.LayProvince(name);
                break;
            case "Event1": case "Event2": case "Event3":
                BattleScene.LayEvent(name);
                break;
            case "Network1V1":
                NetworkBattleScene.Lay(name);
                break;
        }
    }
}
