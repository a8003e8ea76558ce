/*
 * Base for battle skill behaviours: Init(SkillInfo) stores the info, and the virtual Init
 * subscribes AutoRelease to character spawn events, which are deregistered on destroy.
 */
using dscore;
using UnityEngine;

public class SkillItem : MonoBehaviour
{
    public SkillInfo info;
    public NetworkPlayer player;
    public bool isActiveSkill;

    public void Init(SkillInfo info)
    {
        this.info = info;
    }

    public virtual void Init()
    {
        if (player == null)
        {
            // Without a network player, the skill gets the local player's flag.
            info.flag = GlobalDefine.PLAYER_FLAG;
        }
        EventModule.registerOut("onCharacterSpawn", this, "AutoRelease");
    }

    void OnDestroy()
    {
        EventModule.deregisterOut(this);
    }

    public virtual void AutoRelease(BaseCharacter character)
    {
    }

    public virtual void Release()
    {
    }
}
