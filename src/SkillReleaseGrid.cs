/*
 * Button for one battle skill: it releases the skill locally, or in a network battle sends it as a
 * Skill message, and it can show the skill's details.
 */
using UnityEngine;

public class SkillReleaseGrid : MonoBehaviour
{
    public SkillItem item;

    public void Init(SkillItem item)
    {
        this.item = item;
    }

    public void Release()
    {
        if (BattleManager.IsNetBattle)
        {
            // In network battles only the skill id is sent and the local Release is skipped.
            BattleMessageHandler.Instance.SendBattleMsg(Battlemsg_ID.Skill, item.info.id);
            return;
        }
        item.Release();
    }

    public void ShowDisOnInformation()
    {
        if (InformationBar.Instance != null)
        {
            InformationBar.Instance.ShowSkillInformation(item.info);
        }
    }
}
