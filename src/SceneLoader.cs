/*
 * Scene-loading singleton; both overloads load the named scene through SceneManager.LoadScene.
 */
using UnityEngine.SceneManagement;

public class SceneLoader : Singleton<SceneLoader>
{
    public void Load(string sceneName)
    {
        Load(sceneName, true);
    }

    public void Load(string sceneName, bool showLoading)
    {
        SceneManager.LoadScene(sceneName);
    }
}
