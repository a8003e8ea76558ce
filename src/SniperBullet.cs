/*
 * Light-defence targets receive damage one above their hp, for example 41 against hp 40, with the
 * flag true; others take normal damage.
 */
using UnityEngine;

public class SniperBullet :BaseBullet
{
	public override void Hit ()
	{
		if(target &&  target.IsAlive())
		{
			if(target.info.defenceType == DefenceType.Light)
			{
				damage = target.info.baseAttribute.hp + 1;
				target.gameObject.SendMessage("OnAttack",new Damage(source,damage,true));
			}else{
				target.gameObject.SendMessage("OnAttack",new Damage(source,damage,false));
			}
		}
		Destroy(this.gameObject);
	}
}
