/*
 * Chat panel: preset phrases and typed text both go through Chat, which re-encodes the text
 * through UTF-8, sends it as a battle Chat message and hides the panel.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class ChatUIPanel : MonoBehaviour
{
    public BaseUIPanel panel;
    public InputField input;

    public void Chat(string content)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(content);
        content = Encoding.UTF8.GetString(bytes);
        BattleMessageHandler.Instance.SendBattleMsg(Battlemsg_ID.Chat, content);
        panel.Hide();
    }

    public void ShowPanel()
    {
        panel.Show();
    }

    public void ChatCustomMsg()
    {
        string content = input.text;

        if (content == string.Empty)
        {
            Dialog.ShowMessagePane("Filed", "Nothing to send,please input enough characters");
            return;
        }

        // Length counts UTF-16 characters, so 20 is accepted and 21 is refused with a dialog; on
        // refusal the typed text stays in the input.
        if (content.Length > 20)
        {
            Dialog.ShowMessagePane("Limit Exceeded", "the characters are out of the limit");
            return;
        }

        Chat(content);
        input.text = string.Empty;
    }
}
