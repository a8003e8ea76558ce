/*
 * Passive skill that scales a character's base hp when AutoRelease is given that character. A
 * debuff lowers hp for characters outside the skill's side, and any other type raises it for
 * characters on that side.
 */
using UnityEngine;





/// <summary>
/// HP Buff/Debuff
/// </summary>
public class HPBuff_Skill : SkillItem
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
        float hp = character.info.baseAttribute.hp;

        if (info.type == SkillType.Debuff)
        {
            // At level 3 the factor is 0.13, so hp 200 becomes 174 or 226.
            hp = hp - hp * (0.1f + 0.01f * info.level);
        }
        else
        {
            hp = hp + hp * (0.1f + 0.01f * info.level);
        }
        // The result is written back, so a second call scales the already-scaled hp.
        character.info.baseAttribute.hp = hp;
    }



    public override void Release()
    {
        Debug.Log("非主动技能-------");
    }
}
