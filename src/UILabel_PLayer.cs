/*
 * Shows a player's name and level in a battle, displays that player's chat messages in a bubble,
 * and offers an add-friend button. Init must run first: it stores the player info and subscribes
 * to the battle chat event, and OnDestroy removes that subscription.
 */
using UnityEngine;
using UnityEngine.UI;


public class UILabel_PLayer : MonoBehaviour
{
    #region Public Variables
    public Text nameText;
    public Text levelText;
    public ChatBubbleUI chatBubble_L;
    public ChatBubbleUI chatBubble_R;
    public int flag;
    public Net_PlayerInfo playerInfo;

    public UIFade addButton;
    #endregion

    #region Public Methods
    public void Init(Net_PlayerInfo info,Transform root,int flag)
    {
        playerInfo = info;
        this.flag = flag;
        nameText.text = info.name;
        levelText.text = "Lv."+info.level;
        transform.SetParent(root);
        // Local scale is reset after reparenting so the label keeps unit size under the new root.
        transform.localScale = Vector3.one;
        BattleMessageHandler.Instance.chatEvent += Instance_chatEvent;
    }

    private void Instance_chatEvent(BattleMessage t)
    {
        // Chat events arrive for every player, so only messages whose netId matches this label's
        // player are shown.
        if (!playerInfo.id.Equals(t.netId)) return;
        string content = t.data.ToString();
        Debug.Log(content);
        OnChat(content);
    }

    public void OnChat(string content)
    {
        if (flag != GlobalDefine.Flags.FRIEND)
        {
            chatBubble_L.Show(content);
        }
        else
        {
            chatBubble_R.Show(content);
        }
    }

    private void OnDestroy()
    {
        BattleMessageHandler.Instance.chatEvent -= Instance_chatEvent;
    }

    public void OnClick()
    {
        if (playerInfo.id.Equals(GameController.core.account.userId))
        {
            return;
        }
        addButton.StartFade_Auto();
        if (addButton.gameObject.activeInHierarchy)
        {
            // Invoke finds HideUI by its name, so renaming that method stops the button from
            // hiding after 5 seconds.
            Invoke("HideUI", 5);
        }
    }

    public void AddToFriends()
    {
        dscore.DatabaseMgr.AddFriend(dscore.DatabaseMgr.GetTableCount("PlayerData", "Friends") + 1, playerInfo.name, playerInfo.id);
        addButton.StartFade(true);
    }

    void HideUI()
    {
        addButton.StartFade(true);
    }



    #endregion


}
