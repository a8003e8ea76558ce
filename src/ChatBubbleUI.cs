/*
 * Chat bubble that shows a text and hides itself fadeTime seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatBubbleUI : MonoBehaviour
{
    //输出文本
    public Text contentText;

    private float timer;
    public float fadeTime = 5f;

    public void Show(string content)
    {
        contentText.text = content;
        gameObject.SetActive(true);
        // Calling Show again restarts the countdown, so with fadeTime 5 the bubble stays up 5
        // seconds after the latest message.
        timer = fadeTime;
    }

    private void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        if (timer <= 0 && gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }
}
