/*
 * Models a side's base as a character of type Station, with its side fixed by its tag, hp scaled
 * by commander level and its own blood bar. Start sets center, point, combat_flag and netId before
 * calling the base Start that registers it. OnAttack repeats the base armour formula with a
 * standalone-mode exception, and Die fires onStationDie and disables the component.
 */
using UnityEngine;
using dscore;

public class BaseStation : BaseCharacter
{
    public BloodBar bloodBar;
    float timer = 0;
    public float minSyncHold = 0.2f;

    public void SetStationHp(int commanderLevel)
    {
        info.level = commanderLevel;
        // Level 5 gives 100 + 50 = 150 hp, also stored as maxHP.
        info.baseAttribute.hp = 100 + commanderLevel * 10;
        info.maxHP = info.baseAttribute.hp;
        characterType = CharacterType.Station;
        AddBloodBar();
    }
    void Start()
    {
        info.defenceType = DefenceType.NoDefence;
        center = transform.Find("Center").transform;
        point = transform.Find("Point").transform;
        if (tag.Equals("MyStation"))
        {
            combat_flag = GlobalDefine.Flags.FRIEND;
        }
        else
        {
            combat_flag = GlobalDefine.Flags.ENEMY;
        }
        // Built from the flag's hash code plus a fixed suffix, so the two sides get different ids
        // when their flags differ.
        netId = combat_flag.GetHashCode() + "10086";
        base.Start();
    }
    protected override void OnAttack(Damage damage)
    {
        if (BattleManager.state == BattleManagerState.Standalone)
        {
            if (combat_flag == GlobalDefine.Flags.FRIEND && GlobalDefine.SELECTED_MAP.id==228)
            {
                //出入口防御战中，我方不受伤害
                return;
            }
        }
        var damageDecrease = damage.damage*damage.damage * attackCoefficient / (damage.damage + info.baseAttribute.defence);
        if (!damage.realDamage)
        {
            info.baseAttribute.hp -= damageDecrease;
            EventModule.fireOut("onReceiveDamage", this, damageDecrease);
        }
        else
        {
            info.baseAttribute.hp -= damage.damage;
            EventModule.fireOut("onReceiveDamage", this, damage.damage);
        }
    }
    public override void Die()
    {
        EventModule.fireOut("onStationDie", this);
        base.Die();
        enabled = false;
    }
    void AddBloodBar()
    {
        var g = Instantiate(bloodBar).GetComponent<BloodBar>();
        g.Init(this);
    }
}
