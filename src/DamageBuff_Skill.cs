/*
 * Passive skill that scales a character's base damage each time AutoRelease is given that
 * character. A debuff lowers it for characters whose combat_flag differs from the skill's flag,
 * and any other type raises it for those sharing that flag.
 */
using UnityEngine;

/// <summary>
/// 伤害Buff/Debuff
/// </summary>
public class DamageBuff_Skill : SkillItem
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
        float damage = character.info.baseAttribute.damage;

        if (info.type == SkillType.Debuff)
        {
            // Level 5 gives 0.15, so damage 40 becomes 34 as a debuff or 46 as a buff.
            damage = damage - damage * (0.1f + 0.01f * info.level);
        }
        else
        {
            damage = damage + damage * (0.1f + 0.01f * info.level);
        }
        character.info.baseAttribute.damage = damage;
    }



    public override void Release()
    {
        Debug.Log("非主动释放技能---");
    }
}
