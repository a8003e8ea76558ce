/*
 * A chaining projectile: after each hit it jumps to a random enemy within jumpDistance, other than
 * the one just hit. This repeats until swingNum hits have landed or no candidate remains, at which
 * point Update destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwingBullet : BaseBullet
{
	private int hitCount = 0;
	
	public int swingNum = 5;
	public float jumpDistance = 15;
	
	private List<BaseCharacter> characters = new List<BaseCharacter>();
	
	public override void Hit ()
	{
		if(target &&  target.IsAlive())
		{
			target.gameObject.SendMessage("OnAttack",new Damage(source,damage,false));
		}
		hitCount ++;
		// With swingNum 5, the fifth hit destroys the bullet.
		if(hitCount >= swingNum)
		{
			Destroy(this.gameObject);
		}else
		{
			target = ScanTarget();
		}
	}
	
	/// <summary>
	/// Rebuilds the candidate list from scratch each jump; planes and colliders without a
	/// CharacterLabel are skipped, and null is returned when nobody qualifies.
	/// </summary>
	BaseCharacter ScanTarget()
	{
		if(characters.Count >0)
		{
			characters.Clear();
		}
		Collider[] hitArray = Physics.OverlapSphere(transform.position,jumpDistance);
		foreach(Collider c in hitArray)
		{
			if(c.tag == "BaseCharacter" || c.tag == "EnemyStation"
				|| c.tag == "MyStation")
			{
				CharacterLabel lab =  c.GetComponent<CharacterLabel>();
				if(lab == null || lab.target.characterType == CharacterType.Plane)continue;
				BaseCharacter chara = lab.target;
				if(chara.combat_flag != source.combat_flag && chara != target)
				{
					characters.Add(chara);
				}
			}
		}
		if(characters.Count > 0)
		{
			return characters[Random.Range(0,characters.Count)];
		}
		return null;
	}
	
	public override void Update()
	{
		if(target)
		{
			float moveDis = speed * Time.deltaTime;
			Vector3 to = target.transform.Find("Point").position;
			
			// Uses a fixed 0.5 threshold and stays enabled so it can keep chasing after a hit.
			if(Vector3.Distance(transform.position,	to) < 0.5f)
			{
				Hit();
			}else
			{
				transform.position = Vector3.MoveTowards(transform.position,to,moveDis);
			}
		}else{
			Destroy(this.gameObject);
		}
	}
}
