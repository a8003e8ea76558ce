// The "Login" scene: UILogin with its login button.
using UnityEngine;
using static Layout;

public static class LoginScene
{
    public static void Lay()
    {
        GameObject root = Go("Login", null, false);
        UILogin login = Go("UILogin", root.transform).AddComponent<UILogin>();
        Set(login, "loginButton", Button(login.transform, "LoginButton", login.Login));
        Button(login.transform, "CreateAccountButton", login.CreateAccount);
        root.SetActive(true);
    }
}
