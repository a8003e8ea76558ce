using UnityEngine;

public class BattleMessageHandler : MonoBehaviour
{
    public static BattleMessageHandler Instance;

    public event m_EventHandler<BattleMessage> chatEvent;

    private void Awake()
    {
        Instance = this;
    }

    public void SendBattleMsg(Battlemsg_ID id, object data)
    {
    }
}
