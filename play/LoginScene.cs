// The "Login" scene: UILogin with its login button, and the newbie guide check (checkOnInit) that
// restarts an unfinished guide each time the game starts.
using UnityEngine;
using static Layout;

public static class LoginScene
{
    public static void Lay()
    {
        GameObject root = Go("Login", null, false);
        UILogin login = Go("UILogin", root.transform).AddComponent<UILogin>();
        Set(login, "loginButton", Button(login.transform, "LoginButton"));
        Button(login.transform, "CreateAccountButton");
        Add<UIGameNewbieGuide>(root.transform, "UIGameNewbieGuide", "checkOnInit", true);
        root.SetActive(true);
    }
}
