/*
 * Passive skill that scales a station's hp once, during Init, instead of per character in
 * AutoRelease. A debuff cuts the hp of the station opposite the skill's side, and any other type
 * raises the hp of the station on it.
 */
using UnityEngine;

public class StationHPBuff_Skill : SkillItem
{
    public override void Init()
    {
        base.Init();
        isActiveSkill = false;
       
        BaseCharacter wantAddBuffTarget = null;
        if (info.type == SkillType.Debuff)
        {
            // When flag is FRIEND the enemy station is targeted, and any other flag targets the
            // player's station. The station is found by tag through its CharacterLabel's target.
            wantAddBuffTarget = GameObject.FindGameObjectWithTag(info.flag == GlobalDefine.Flags.FRIEND ? "EnemyStation" : "MyStation").GetComponent<CharacterLabel>().target;
            Apply(wantAddBuffTarget);
        }
        else
        {
            wantAddBuffTarget = GameObject.FindGameObjectWithTag(info.flag == GlobalDefine.Flags.FRIEND ? "MyStation" : "EnemyStation").GetComponent<CharacterLabel>().target;
            Apply(wantAddBuffTarget);
        }

    }

    public override void AutoRelease(BaseCharacter character)
    {


    }

    private void Apply(BaseCharacter character)
    {
        if (info.level < 1)
            return;
        float hp = character.info.baseAttribute.hp;

        if (info.type == SkillType.Debuff)
        {
            // At level 10 the factor is 0.2, so hp 2000 becomes 1600 as a debuff or 2400 as a
            // buff.
            hp = hp - hp * (0.1f + 0.01f * info.level);
        }
        else
        {
            hp = hp + hp * (0.1f + 0.01f * info.level);
        }
        character.info.baseAttribute.hp = hp;
    }



    public override void Release()
    {
        Debug.Log("非主动技能-------");
    }
}
