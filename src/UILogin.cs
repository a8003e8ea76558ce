/*
 * Sends login and account creation requests through EventModule, using the stored user id and
 * password, and handles the replies. Start registers the reply handlers by method name, so onLogin
 * and onCreateAccount must keep those names. A successful login loads the World scene and switches
 * the UI to state 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using dscore;

public class UILogin : MonoBehaviour
{
    [SerializeField]
    private Button loginButton;

    private String userId;
    private String password;


    public void Start()
    {

        EventModule.registerOut("onLogin", this, "onLogin");
        EventModule.registerOut("onCreateAccount", this, "onCreateAccount");
        userId = GameController.core.loginMgr.getStoredUserId();
        password = GameController.core.loginMgr.getStoredPassword();
    }

    public void OnDestroy() { EventModule.deregisterOut(this); }

    public void Login()
    {
        EventModule.fireIn("login", userId, password);
        // The button stays disabled until onLogin runs, which re-enables it on success or failure.
        loginButton.interactable = false;
    }

    public void CreateAccount()
    {
        EventModule.fireIn("createAccount", userId, password);
    }

    public void onLogin(int retcode, Account account)
    {
        // A return code of 0 means success.
        if (retcode == 0)
        {
            EnterHall();
        }
        else {
            Dialog.ShowMessagePane("LoginFailed", "login failed,please check your network connection");
        }
        loginButton.interactable = true;
    }

    public void onCreateAccount(int retcode)
    {
        if (retcode == 0)
        {
            Debug.Log("create account successful");
        }
        else
        {
            Debug.LogError("create account failed");
        }
    }



    private void EnterHall()
    {
        Singleton<SceneLoader>.instance.Load("World",false);
        Singleton<UIMgr>.instance.SetUIState(1);
    }


}
