/*
 * Same firing cycle as the base unit's Attack, except that unit_state is not switched to Attack
 * when this version runs.
 */
using UnityEngine;

public class Firebat : BaseCharacterUnit
{
    public override void Attack()
    {
        if (Time.time - lastAttackTime > info.baseAttribute.attackRate)
        {
            lastAttackTime = Time.time;

            var clone = Instantiate(bulletPrefab, muzzle.position, Quaternion.identity);
            clone.Init(this, target, info.baseAttribute.damage);
            //fireEffect
            if (fireEffect != null)
            {
                fireEffect.Play();
            }
            PlayFireSound();
            InvokeShoot();
        }
    }
}
