/*
 * Fires like the base unit but doubles damage against Plane targets, so 12 becomes 24; unlike the
 * base Attack, it leaves unit_state unchanged.
 */
using UnityEngine;

public class BigFoot : BaseCharacterUnit
{
    public override void Attack()
    {
        if (Time.time - lastAttackTime > info.baseAttribute.attackRate)
        {
            lastAttackTime = Time.time;

            var clone = Instantiate(bulletPrefab, muzzle.position, Quaternion.identity);
            var damage = info.baseAttribute.damage;
            //Estimate target is a plane
            if (target.characterType == CharacterType.Plane)
                damage += damage;
            clone.Init(this, target, damage);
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
