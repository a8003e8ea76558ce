/*
 * Sends its own label text as a chat message; the Text component is fetched on first use.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatTextLabel : MonoBehaviour
{
    public ChatUIPanel panel;
    private Text text;

    //发送该文本
    public void Chat()
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        panel.Chat(text.text);
    }
}
