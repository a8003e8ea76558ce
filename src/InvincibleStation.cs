/*
 * Station whose attack handler does not call the base and restores hp to maxHP whenever it is
 * below it.
 */
using UnityEngine;

/// <summary>
/// 无敌指挥部
/// </summary>
public class InvincibleStation : BaseStation
{
    protected override void OnAttack(Damage option)
    {

        if (info.baseAttribute.hp < info.maxHP)
        {
            info.baseAttribute.hp = info.maxHP;
        }
    }

    
}
