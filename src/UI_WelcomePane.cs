/*
 * Asks for a nickname when the account has none, then reports through two events: isFinished when
 * a name already exists, and onSuccessful after a valid name is entered.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_WelcomePane : MonoBehaviour
{
    public BaseUIPanel panel;

    public InputField input;
    public Text nameText;

    public UnityEvent onSuccessful;
    public UnityEvent isFinished;

    private void Start()
    {
        string nickname = GameController.core.account.nickName;
        
        // A nickname that is null, empty or "0" counts as unset.
        if (nickname == null || nickname.Equals("0") || nickname.Equals(string.Empty))
        {
            panel.Show();
        }
        else {
            isFinished.Invoke();
        }
    }


    /// <summary>  Rename </summary>
    public void ChangeName() {
        dscore.Account account = GameController.core.account;
        string nickname = input.text;
        // A valid name is nonempty, differs from the current one, has no spaces and is at most 10
        // characters long. The first rule that fails shows a warning and stops.
        if (string.IsNullOrEmpty(nickname) || nickname == GameController.core.account.nickName) {
            Dialog.Instance.LogWarning("Please enter a valid name");
            return;
        }
        if (nickname.IndexOf(" ") >= 0)
        {
            Dialog.Instance.LogWarning("The name can not contain spaces");
            return;
        }

        if (nickname.Length < 1)
        {
            Dialog.Instance.LogWarning("The input character is too short");
            return;
        }

        if (nickname.Length > 10)
        {
            Dialog.Instance.LogWarning("Can not exceed 10 characters");
            return;
        }
        account.nickName = nickname;
        nameText.text = nickname;
        input.text = string.Empty;
        panel.Hide();
        onSuccessful.Invoke();
    }


}
