/*
 * Attacking zeroes its own hp, so the next fixed step runs Die, which spawns bulletPrefab as a
 * Bomb carrying its damage and side and detonates it.
 */
using UnityEngine;

public class BombMen : BaseCharacterUnit
{
    public override void Attack()
    {
        info.baseAttribute.hp = 0;
    }
    public override void Die()
    {
        var bomb = Instantiate(bulletPrefab, muzzle.position, Quaternion.identity) as Bomb;
        bomb.damage = info.baseAttribute.damage;
        bomb.flags = combat_flag;
        bomb.Hit();
        base.Die();
    }
}
