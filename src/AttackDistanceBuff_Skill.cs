/*
 * Passive skill that rescales a character's attack distance each time AutoRelease is called with
 * that character. A debuff shortens it for characters outside the skill's side, and any other type
 * lengthens it for characters on that side.
 */
using UnityEngine;

/// <summary>
/// 攻击范围Buff/Debuff
/// </summary>
public class AttackDistanceBuff_Skill : SkillItem
{
    public override void Init()
    {
        base.Init();
        isActiveSkill = false;
    }

    public override void AutoRelease(BaseCharacter character)
    {

        // With XOR, a debuff returns for same-side characters and any other type returns for
        // other-side ones.
        if ((character.combat_flag != info.flag) ^ (info.type == SkillType.Debuff))
            return;
        Apply(character);
    }

    private void Apply(BaseCharacter character)
    {
        if (info.level < 1)
            return;
        float distance = character.info.attackDistance;

        if (info.type == SkillType.Debuff)
        {
            // Level 5 gives 0.15, so distance 10 becomes 8.5.
            distance = distance - distance * (0.1f + 0.01f * info.level);
        }
        else
        {
            distance =distance+distance * (0.1f + 0.01f * info.level);
        }
        character.info.attackDistance = distance;
    }





    public override void Release()
    {
        Debug.Log("非主动技能-------");
    }
}
