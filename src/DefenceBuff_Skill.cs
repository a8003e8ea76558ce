/*
 * Passive skill that scales a character's defence when AutoRelease is called with it. A debuff
 * weakens characters not on the skill's side, and any other type strengthens characters on that
 * side.
 */
using UnityEngine;

/// <summary>
/// 防御力Buff/Debuff
/// </summary>
public class DefenceBuff_Skill : SkillItem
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
        // Level 0 or below leaves defence untouched.
        if (info.level < 1)
            return;
        float defence = character.info.baseAttribute.defence;

        if (info.type == SkillType.Debuff)
        {
            // The change is 10% plus 1% per level; at level 10, defence 50 drops to 40 or rises to
            // 60.
            defence = defence - defence * (0.1f + 0.01f * info.level);
        }
        else
        {
            defence = defence + defence * (0.1f + 0.01f * info.level);
        }
        character.info.baseAttribute.defence = defence;
    }



    public override void Release()
    {
        Debug.Log("非主动释放技能---");
    }
}
