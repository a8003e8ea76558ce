/*
 * Holds state shared by units and stations: the info record with hp, a combat flag for the side, a
 * type and a network id. Start adds the character to BattleManager's allCharacter list and
 * registers OnCombatFinished with EventModule by name, and OnDestroy undoes both. FixedUpdate
 * calls Die on every step while hp is at or below zero, so overriding Die methods disable the
 * component to stop repeats.
 */
using dscore;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseCharacter : MonoBehaviour
{
    public class Unit_State
    {
        public const int Idle = 0,Move=1,Attack=2,Dead=3;
    }
    public BaseInfo info;
    public NetworkPlayer player;
    public string netId;
    public Transform center;
    public Transform point;
    protected int _unit_state = Unit_State.Idle;
    public int unit_state
    {
        get { return _unit_state; }
    }
    public CharacterType characterType;
    public int combat_flag;
    public float attackCoefficient = 1.0f;
    [HideInInspector]
    public Collider _collider;
    public List<CharacterType> excludeTypes = new List<CharacterType>();
    public virtual void Start()
    {
        BattleManager.instance.allCharacter.Add(this);
        _collider = GetComponent<Collider>();
        EventModule.registerOut("OnCombatFinished", this, "OnCombatFinished");
    }
    public virtual void FixedUpdate()
    {
        if (!IsAlive())
        {
            Die();
        }
    }
    public void OnCombatFinished(int combat_flag)
    {
        enabled = false;
        var agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        if (agent!=null)
        {
            agent.enabled = false;
        }
    }
    public bool IsAlive()
    {
        return info.baseAttribute.hp > 0;
    }
    public virtual void Die()
    {
        Debug.Log(info._name + ": i`m dead");
    }
    public virtual void SyncHp()
    {
        // Message body is the network id and hp joined by a comma.
        var syncHp = netId + "," + info.baseAttribute.hp;
        BattleMessageHandler.Instance.SendBattleMsg(Battlemsg_ID.SyncHp, syncHp);
    }
    internal void SetHp(float hp)
    {
        // Damage is old hp minus new hp and is fired before hp changes, so a rise from 80 to 90
        // reports -10.
        var damage = info.baseAttribute.hp - hp;
        EventModule.fireOut("onReceiveDamage",this,damage);
        this.info.baseAttribute.hp = hp;
    }
    protected virtual void OnAttack(Damage option)
    {
        // Damage d, defence D and coefficient c give d*d*c/(d+D): 10, 10 and 1 give 100/20 = 5,
        // and with D of 0 all of d passes.
        var damageDecrease =option.damage*option.damage*attackCoefficient/ (option.damage + info.baseAttribute.defence);
        if (!option.realDamage)
        {
            info.baseAttribute.hp -= damageDecrease;
            EventModule.fireOut("onReceiveDamage", this, damageDecrease);
        }
        else
        {
            info.baseAttribute.hp -= option.damage;
            EventModule.fireOut("onReceiveDamage", this, option.damage);
        }
    }
    public virtual void OnDestroy()
    {
        BattleManager.instance.allCharacter.Remove(this);
        EventModule.deregisterOut(this);
    }
}
