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
            if (info.flag == 1)
                return;
            wantAddBuffTarget = GameObject.FindGameObjectWithTag("EnemyStation").GetComponent<CharacterLabel>().target;
            Apply(wantAddBuffTarget);
        }
        else
        {
            if (info.flag == 2)
                return;
            wantAddBuffTarget = GameObject.FindGameObjectWithTag("MyStation").GetComponent<CharacterLabel>().target;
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
