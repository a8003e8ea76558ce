/*
 * Explodes on Hit: damages each BaseCharacter-tagged unit in radius whose combat flag differs from
 * flags, with no attacker attached, then removes itself and spawns an explosion. Its empty Update
 * keeps it from flying like a bullet.
 */
using UnityEngine;

public class Bomb : AOEBullet
{
	public GameObject explosion;

	public int flags;

	void Update()
	{
	}
	
	public override void Hit ()
	{
		Collider[] hitArray = Physics.OverlapSphere(transform.position,radius);
		foreach(Collider c in hitArray)
		{
			if(c.tag == "BaseCharacter" )
			{
				CharacterLabel lab =  c.GetComponent<CharacterLabel>();
				if(lab == null || lab.target.characterType == CharacterType.Plane)continue;
				BaseCharacter chara = lab.target;
				if(chara.combat_flag != flags)
				{
					chara.gameObject.SendMessage("OnAttack",new Damage(null,damage,false));
				}
			}
		}
		Destroy(this.gameObject);
		Instantiate(explosion,transform.position,Quaternion.identity);
	}
}
