// The "Network1V1" scene: the standalone battle's layout without enemy waves, with the room's
// players (a list for each side, each label with its chat bubbles), the chat button and panel with
// its preset lines, and the handler of the room's messages.
using UnityEngine;
using UnityEngine.UI;
using static Layout;

public static class NetworkBattleScene
{
    public static void Lay(string name)
    {
        GameObject root = BattleScene.Lay(name, null, typeof(BaseStation), typeof(CombatResult));
        Transform t = root.transform;
        Add<BattleMessageHandler>(t, "BattleMessageHandler");

        UILabel_PLayer label = Go("PlayerLabel", t.Find("Prefabs")).AddComponent<UILabel_PLayer>();
        label.nameText = Text(label.transform, "Name");
        label.levelText = Text(label.transform, "Level");
        label.chatBubble_L = Bubble(label.transform, "BubbleLeft");
        label.chatBubble_R = Bubble(label.transform, "BubbleRight");
        label.addButton = Go("AddFriend", label.transform, false).AddComponent<UIFade>();
        for (int flag = 1; flag <= 2; flag++)
        {
            CreateBattlePlayerList list = Add<CreateBattlePlayerList>(t, "Players" + flag);
            list.playerFlag = flag;
            list.listRoot = list.transform;
            list.labelPrefab = label;
        }

        ChatUIPanel chat = Add<ChatUIPanel>(t, "ChatUIPanel");
        chat.panel = Panel<BaseUIPanel>(chat.transform, "Panel", 0);
        chat.input = Input(chat.panel.transform, "Input");
        Button(chat.panel.transform, "Send");
        foreach (string line in new[] { "Hello!", "Well played!", "Hurry up!" })
        {
            Text(chat.panel.transform, "Preset", line).gameObject.AddComponent<ChatTextLabel>().panel = chat;
        }
        Button(t, "ChatButton").gameObject.AddComponent<ChatButton>().panel = chat;
        root.SetActive(true);
    }

    static ChatBubbleUI Bubble(Transform parent, string name)
    {
        ChatBubbleUI bubble = Go(name, parent, false).AddComponent<ChatBubbleUI>();
        bubble.contentText = Text(bubble.transform, "Text");
        return bubble;
    }
}
