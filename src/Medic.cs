/*
 * Heals wounded allies instead of shooting. FindTarget keeps only living same-side characters
 * below max hp, and ScanTarget picks the most wounded of them. Attack heals it by sending OnAttack
 * a negative real damage, which the base OnAttack subtracts from hp. FixedUpdate draws a line from
 * the muzzle to the target while healing.
 */
using UnityEngine;

public class Medic : BaseCharacterUnit
{
    public float standbyTime;
    public UnityEngine.Color cureColor=Color.green;
    public UnityEngine.Color hurtColor=Color.red;
    private float timer;
    bool attacking = false;
    public LineRenderer lineRender;
    bool targetAttacked;

    public override bool TargetNotOk()
    {
        // A target at full hp also counts as not ok, so the medic rescans once its patient is
        // healed.
        return target == null || target == station || !target.IsAlive() || target.info.baseAttribute.hp >= target.info.maxHP; ;
    }
    protected override BaseCharacter ScanTarget()
    {
        BaseCharacter logicalTarget = station;
        scanList.Clear();
        FindTarget();
        if (scanList.Count > 0)
        {
            if (scanList.Count > 1)
                scanList.Sort((BaseCharacter c1, BaseCharacter c2) =>
                { return (int)(c1.info.baseAttribute.hp / c1.info.maxHP*10 - c2.info.baseAttribute.hp / c2.info.maxHP*10); });
            if (scanList[0].info.baseAttribute.hp < scanList[0].info.maxHP)
            {
                targetAttacked = false;
                logicalTarget = scanList[0];
                timer -= timer;
            }
            else
            {
                // timer counts steps spent beside a full-hp candidate; while it stays under
                // standbyTime that candidate is kept, and after that the station is returned.
                timer += Time.fixedDeltaTime;
                if (timer < standbyTime)
                {
                    logicalTarget = scanList[0];
                }
            }
        }
        return logicalTarget;
    }
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        if (unit_state == Unit_State.Attack && targetAttacked)
        {
            if (target && target.IsAlive())
            {
                lineRender.enabled = true;
                lineRender.SetPositions(new Vector3[] { muzzle.position, target.point.position });
                // cureColor for the same side, hurtColor for any other.
                if (target.combat_flag == combat_flag)
                {
                    lineRender.startColor = cureColor;
                    lineRender.endColor = cureColor;
                }
                else
                {
                    lineRender.startColor = hurtColor;
                    lineRender.endColor = hurtColor;
                }
            }
            else
            {
                lineRender.enabled = false;
            }
        }
        else
        {
            lineRender.enabled = false;
        }
        if (unit_state == (Unit_State.Move))
        {
            // Moving clears targetAttacked, which also shrinks GetDiscDistance back to
            // attackDistance.
            targetAttacked = false;
        }
    }
    public override float GetDiscDistance()
    {
        // After a heal the range grows by half, e.g. 4 becomes 6, so a target drifting slightly
        // away does not restart the chase.
        return targetAttacked?info.attackDistance*1.5f:info.attackDistance;
    }
    protected override void FindTarget()
    {
        Collider[] cs = Physics.OverlapSphere(transform.position, info.scanRadius);
        foreach (Collider c in cs)
        {
            if (c.tag == "BaseCharacter")
            {
                var label = c.GetComponent<CharacterLabel>();
                if (label == null ||label.target== this)
                    continue;
                var character = label.target;
                if ((!character.IsAlive()))
                    continue;
                if (character.combat_flag == combat_flag)
                {
                    if (character.info.hp < character.info.maxHP)
                        AddCharacterToScanList(character);
                }
            }
        }
    }
    public override void Attack()
    {
        _unit_state = Unit_State.Attack;
        // Rerolled on every call; the integer Range gives 1 to 9 seconds.
        standbyTime = UnityEngine.Random.Range(1, 10);
        if (Time.time - lastAttackTime > info.baseAttribute.attackRate)
        {
            if (target.info.baseAttribute.hp < target.info.maxHP)
            {
                targetAttacked = true;
                lastAttackTime = Time.time;
                if(target.characterType==CharacterType.Station)
                {
                    target.SendMessage("OnAttack", new Damage(this, info.baseAttribute.damage, false));
                    return;
                }
                else
                {
                    // Real damage skips armour, so -10 raises hp by exactly 10.
                    if (target.info.baseAttribute.hp < target.info.maxHP)
                        target.SendMessage("OnAttack", new Damage(this, -info.baseAttribute.damage, true));
                    //when target is full of hp
                    if (target.info.baseAttribute.hp >= target.info.maxHP)
                    {
                        // Overshoot is clamped: 95 of 100 healed by 10 reaches 105 and is set to
                        // 100, and the target is cleared for a rescan.
                        target.info.baseAttribute.hp = target.info.maxHP;
                        target = null;
                    }
                }
            }
        }
        // Fires onCharacterShoot on every call, including steps where the attack rate blocks the
        // heal.
        InvokeShoot();
    }
}
