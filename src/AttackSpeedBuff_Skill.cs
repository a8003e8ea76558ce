/*
 * Passive skill that changes how often a character attacks. A debuff slows characters outside the
 * skill's side, and any other type speeds up those on it, by 10% plus 1% per level.
 */
using UnityEngine;

/// <summary>
/// 攻击速度Buff/Debuff
/// </summary>
public class AttackSpeedBuff_Skill : SkillItem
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
        // attackRate is inverted so the percentage scales attacks per unit of time. For example,
        // rate 0.5 gives speed 2, a level-5 buff makes it 2.3, and it is stored back as a rate of
        // about 0.435.
        float attackSpeed = 1 / character.info.baseAttribute.attackRate;

        if (info.type == SkillType.Debuff)
        {
            attackSpeed = attackSpeed - attackSpeed * (0.1f + 0.01f * info.level);
        }
        else
        {
            attackSpeed = attackSpeed + attackSpeed * (0.1f + 0.01f * info.level);
        }
        character.info.baseAttribute.attackRate = 1 / attackSpeed;
    }



    public override void Release()
    {
        Debug.Log("非主动释放技能---");
    }
}
