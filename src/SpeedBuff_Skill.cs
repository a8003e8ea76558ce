/*
 * Passive skill that scales a character's move speed when AutoRelease is called with it. A debuff
 * slows characters not on the skill's side, and any other type speeds up characters on that side.
 */
using UnityEngine;

/// <summary>
/// 速度Buff/Debuff
/// </summary>
public class SpeedBuff_Skill : SkillItem
{
    public override void Init()
    {
        base.Init();
        isActiveSkill = false;
        
    }

    public override void AutoRelease(BaseCharacter character)
    {
        if (info.type == SkillType.Debuff)
        {
            if (character.combat_flag == info.flag)
                return;
            Apply(character);
        }
        else
        {
            if (character.combat_flag != info.flag)
                return;
            Apply(character);
        }
    }

    private void Apply(BaseCharacter character)
    {
        if (info.level < 1)
            return;
        float speed = character.info.baseAttribute.moveSpeed;

        if (info.type == SkillType.Debuff)
        {
            // Level 1 gives 0.11, so moveSpeed 3.5 becomes 3.115 as a debuff or 3.885 as a buff.
            speed = speed - speed * (0.1f + 0.01f * info.level);
        }
        else
        {
            speed = speed + speed * (0.1f + 0.01f * info.level);
        }
        character.info.baseAttribute.moveSpeed = speed;
    }



    public override void Release()
    {
        Debug.Log("非主动技能-------");
    }
}
