/*
 * Gives nearby allies a temporary attack-rate and attack-distance bonus instead of firing. Start
 * launches a coroutine that every second finds living same-side characters within the radar's
 * attackDistance. It attaches a Radarbuff to each unless one from this radar is already there.
 * Radarbuff applies RadarBuffInfo values once and takes them back when its radar is gone or dead
 * or the target stays out of range too long.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Radar : BaseCharacterUnit
{
    public RadarBuffInfo buffInfo;
    public override void Attack()
    {
    }
    public override void Start()
    {
        base.Start();
        StartCoroutine(AddBuffCoroutine());
    }
    IEnumerator AddBuffCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            // The range check uses the radar's own center and attackDistance, and the same
            // distance decides removal in Radarbuff.Update.
            Collider[] cs = Physics.OverlapSphere(center.position, info.attackDistance);
            foreach (Collider c in cs)
            {
                if (c.tag == "BaseCharacter")
                {
                    var label = c.GetComponent<CharacterLabel>();
                    if (label == null )
                        continue;
                    var character = label.target;
                    if (!character.IsAlive()||character==this||character.combat_flag!=combat_flag)
                        continue;
                    AddBuffToTarget(character);
                }
            }
        }
    }
    private void AddBuffToTarget(BaseCharacter target)
    {
        var buff = target.gameObject.GetComponents<Radarbuff>();
        if (buff != null && buff.Length >= 1)
        {
            // Buffs from different radars stack; only a second one from the same radar is refused.
            if (Check(buff))
            {
                return;
            }
        }
        var r = target.gameObject.AddComponent<Radarbuff>();
        // RadarBuffInfo is a struct, so each buff gets its own copy and its own computed values.
        r.info = buffInfo;
        r.source = this;
        r.Apply(target);
    }
    bool Check(Radarbuff[] buff)
    {
        for (int i = 0; i < buff.Length; i++)
        {
            if (buff[i].source == this)
            {
                return true;
            }
        }
        return false;
    }
}
[System.Serializable]
public struct RadarBuffInfo
{
    public float attackRatePercent;
    public float attackDistancePercent;
    [NonSerialized]
    public float attackRateValue;
    [NonSerialized]
    public float attackDistanceValue;
    public void Init(BaseInfo info)
    {
        // Percents are fractions of the target's own values: attackDistance 10 with 0.2 gives 2.
        attackDistanceValue = info.attackDistance * attackDistancePercent;
        attackRateValue = info.baseAttribute.attackRate * attackRatePercent;
    }
}
public class Radarbuff : MonoBehaviour
{
    public Radar source;
    public RadarBuffInfo info;
    BaseCharacter target;
    bool applied;
    float lastInRangeTime;
    public void Apply(BaseCharacter character)
    {
        Debug.Log(character.info._name);
        this.target = character;
        if (target == null || !target.IsAlive())
            return;
        var targetInfo = target.info;
        info.Init(targetInfo);
        targetInfo.baseAttribute.attackRate += info.attackRateValue;
        targetInfo.attackDistance += info.attackDistanceValue;
        // Removal later subtracts these same stored values.
        lastInRangeTime = Time.time;
        applied = true;
    }
    void Update()
    {
        if (!applied)
            return;
        if (source == null || !source.IsAlive() || target == null)
        {
            Remove();
            return;
        }
        if (Vector3.Distance(source.center.position, target.center.position) > source.info.attackDistance)
        {
            // A target may stay out of range for up to 2 seconds before the bonus is taken back.
            if (Time.time - lastInRangeTime > 2)
            {
                Remove();
            }
        }
        else
        {
            lastInRangeTime = Time.time;
        }
    }
    public void Remove()
    {
        // With a null or dead target nothing is subtracted and the component is not destroyed.
        if (target == null || !target.IsAlive())
            return;
        var targetInfo = target.info;
        targetInfo.baseAttribute.attackRate -= info.attackRateValue;
        targetInfo.attackDistance -= info.attackDistanceValue;
        Destroy(this);
    }
}
