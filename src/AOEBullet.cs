/*
 * On impact, damages every living character or station inside a sphere of radius around the bullet
 * whose combat flag differs from the shooter's, skips planes and colliders without a
 * CharacterLabel, then destroys itself.
 */
using UnityEngine;

public class AOEBullet : BaseBullet
{
	
	public float radius;
	
	public override void Hit ()
	{
		Collider[] hitArray = Physics.OverlapSphere(transform.position,radius);
		foreach(Collider c in hitArray)
		{
			if(c.tag == "BaseCharacter" || c.tag == "EnemyStation"
				|| c.tag == "MyStation")
			{
				CharacterLabel lab =  c.GetComponent<CharacterLabel>();
				if(lab == null || lab.target.characterType == CharacterType.Plane)continue;
				BaseCharacter chara = lab.target;
				if(chara.combat_flag != source.combat_flag)
				{
					if(chara && chara.IsAlive())
					{
						chara.gameObject.SendMessage("OnAttack",new Damage(source,damage,false));
					}
				}
			}
		}
		Destroy(this.gameObject);
	}
}
