/*
 * Shot damage grows while the unit lives: the first shot uses the attribute damage and each later
 * one adds half of it, so 10 gives 10, 15, 20.
 */
using UnityEngine;

public class Ghost : BaseCharacterUnit
{

    /// <summary>
    /// Running shot damage; 0 marks that no shot has been fired yet.
    /// </summary>
    float damage;
    public override void Attack()
    {
        if (Time.time - lastAttackTime > info.baseAttribute.attackRate)
        {
            lastAttackTime = Time.time;

            var clone = Instantiate(bulletPrefab, muzzle.position, Quaternion.identity);
            if(damage==0)
            {
                damage = info.baseAttribute.damage;
            }else
            {
                damage += info.baseAttribute.damage*0.5f;
            }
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
