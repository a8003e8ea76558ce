/*
 * Passive commander skill that raises oilAddStep by one on the object tagged BattleAssetManager.
 * It acts half a second after Init and only at level 1 or above.
 */
using UnityEngine;

public class CommanderOilAddStepBuff_Skill : SkillItem
{
    public override void Init()
    {
        base.Init();
        isActiveSkill = false;
        

        if (info.level < 1)
            return;
        Invoke("Apply", 0.5f);
    }

    public override void AutoRelease(BaseCharacter character)
    {

        
    }

    private void Apply()
    {
        // Outside standalone mode, only the copy belonging to the local player applies the
        // increase.
        if (BattleManager.state != BattleManagerState.Standalone && !player.islocalPlayer)
        {
            return;
        }
        BattleAssetManager battleAssetManager = GameObject.FindGameObjectWithTag("BattleAssetManager").GetComponent<BattleAssetManager>();
        battleAssetManager.info.oilAddStep++;
    }



    public override void Release()
    {
        Debug.Log("非主动技能-------");
    }
}
