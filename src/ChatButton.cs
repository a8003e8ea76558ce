/*
 * Chat button that removes itself in standalone battles and otherwise opens the chat panel when
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ChatButton : MonoBehaviour
{
    public ChatUIPanel panel;

    private void Start()
    {
        if (BattleManager.state == BattleManagerState.Standalone)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        panel.ShowPanel();
    }
}
