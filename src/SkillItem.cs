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
    }

    public virtual void AutoRelease(BaseCharacter character)
    {
    }

    public virtual void Release()
    {
    }
}
