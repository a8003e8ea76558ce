/*
 * Creates the shared CoreLogic in Start, initialises it and loads the Login scene. After that, it
 * advances the core each fixed step and forwards application pause and destroy events to it.
 */
using dscore;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : Singleton<GameController> {
    public static CoreLogic core;

    public override void Awake() {
        base.Awake();
    }

    // Use this for initialization
    public void Start() {
        // core is static and stays null until this Start runs; other classes reach it through
        // GameController.core.
        core = new CoreLogic();
        core.init();
        SceneManager.LoadScene("Login");
    }

    // Update is called once per frame
    public void FixedUpdate() {
        core.process();
    }

    public void OnApplicationPause(bool paused) {
        core.OnApplicationPause(paused);
    }

    public void OnDestroy() {
        core.onDestroy();
    }

    public void ExitGame() {
        Application.Quit();
    }
}
