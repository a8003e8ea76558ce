/*
 * Walks only toward the enemy station, since ScanTarget always returns it, and drops a Mine
 * carrying its damage and side every DropBombTimeSpan seconds. Once it is in range and aimed,
 * Attack zeroes its own hp so it dies.
 */
using UnityEngine;

public class Landmine : BaseCharacterUnit
{
    public Mine mine;
    public float DropBombTimeSpan;

    public void FixedUpdate()
    {
        base.FixedUpdate();
        DropBomb();
    }
    protected override BaseCharacter ScanTarget()
    {
        return station;
    }

    public override void Attack()
    {
        info.baseAttribute.hp = 0;
    }

    public void DropBomb()
    {
        if (Time.time - lastAttackTime > DropBombTimeSpan)
        {
            lastAttackTime = Time.time;
            var droppedMine = Instantiate(mine, center.position, Quaternion.identity);
            droppedMine.damage = info.baseAttribute.damage;
            droppedMine.flags = combat_flag;
        }
    }

}
