// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes and SceneManager. A scene load destroys the
// objects not kept by DontDestroyOnLoad and raises sceneLoaded, where the host lays out the new scene.
// Plain replacement so the game's scripts run outside Unity.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            EngineLoop.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(EngineLoop.activeScene);
        }

        internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            sceneLoaded?.Invoke(scene, mode);
        }

        internal static void ClearSceneLoaded()
        {
            sceneLoaded = null;
        }
    }
}
