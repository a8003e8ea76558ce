// The first scene: VersionChecker copies the databases, then the objects that live across scenes
// (GameController, GameSetting, SpriteMgr, SceneLoader, UIMgr with the UI, Dialog and the plugin
// helpers) come alive.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using static Layout;

public static class BootScene
{
    public static void Lay()
    {
        // Every object collected in kept is built inactive. It is only made persistent and
        // activated when the version checker invokes onChackFinished.
        List<GameObject> kept = new List<GameObject>();

        GameObject game = Go("GameController", null, false);
        game.AddComponent<GameController>();
        game.AddComponent<GameSetting>();
        game.AddComponent<TalkingDataPluginHelper>();
        game.AddComponent<NotificationPluginHelper>();
        game.AddComponent<KBEngine.KBEMain>();
        kept.Add(game);

        GameObject bgm = Go("BGMManager", null, false);
        bgm.AddComponent<BGMManager>();
        kept.Add(bgm);

        SpriteMgr sprites = Go("SpriteMgr", null, false).AddComponent<SpriteMgr>();
        // Each of these sprite lists starts with a single "blank" placeholder.
        foreach (string list in new[] { "commanderSprites", "characterSprites", "objSprites", "skillSprites", "gridSprites", "resSprites", "bloodSprites" })
        {
            Set(sprites, list, new List<Sprite> { Sprite("blank") });
        }
        // combatResultSprites holds Victory at index 0 and Defeat at index 1.
        Set(sprites, "combatResultSprites", new List<Sprite> { Sprite("Victory"), Sprite("Defeat") });
        kept.Add(sprites.gameObject);

        kept.Add(Go("SceneLoader", null, false));
        // The last entry of kept is the SceneLoader object added on the line above.
        kept[kept.Count - 1].AddComponent<SceneLoader>();

        UIMgr ui = Go("UIMgr", null, false).AddComponent<UIMgr>();
        GameObject loginUI = Go("LoginUI", ui.transform);
        GameObject worldUI = Go("WorldUI", ui.transform, false);
        // UIMgr state 0 maps to LoginUI, which is created active, and state 1 to WorldUI, which is
        // created inactive. Both wait on their inactive parent.
        ui.panels = new[] { new UIMgr.UIPanel { state = 0, panel = loginUI }, new UIMgr.UIPanel { state = 1, panel = worldUI } };
        WorldUI.Lay(worldUI.transform);
        kept.Add(ui.gameObject);

        kept.Add(DialogLayout.Lay());

        // The checker is the only object activated in this method. If it never invokes its event,
        // every object in kept stays inactive.
        VersionChecker checker = Go("VersionChecker", null, false).AddComponent<VersionChecker>();
        UnityEvent finished = new UnityEvent();
        finished.AddListener(() =>
        {
            foreach (GameObject go in kept)
            {
                // Each kept object is marked to survive scene loads before it is activated.
                Object.DontDestroyOnLoad(go);
                go.SetActive(true);
            }
        });
        Set(checker, "onChackFinished", finished);
        checker.gameObject.SetActive(true);
    }
}
