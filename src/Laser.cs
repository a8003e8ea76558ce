/*
 * Flies in a straight line from where it first updates, along the shooter's forward direction, for
 * up to distance. It calls Hit every frame so each enemy inside radius is damaged once, and
 * destroys itself within 0.5 of the end point.
 */
using UnityEngine;
using System.Collections.Generic;

public class Laser : AOEBullet
{
	public Vector3 targetPos;
	public Vector3 origin;
	
	/// <summary>
	/// Characters already damaged by this laser; CheckUnit consults it so a unit is not hit again
	/// on later frames.
	/// </summary>
	private List<BaseCharacter> units = new List<BaseCharacter>();
	
	private float distance = 100;
	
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
				if(CheckUnit(chara)) continue;
				if(chara.combat_flag != source.combat_flag)
				{
					if(chara && chara.IsAlive())
					{
						chara.gameObject.SendMessage("OnAttack",new Damage(null,damage,false));
					}
					units.Add(chara);
				}
			}
		}
	}
	
	public void Update()
	{
		// A zero origin marks the first frame, when the end point and facing are fixed.
		if(origin == Vector3.zero)
		{
			origin = transform.position;
			targetPos = origin + source.transform.forward * distance;
			transform.rotation = Quaternion.FromToRotation(Vector3.forward,targetPos - origin);
		}
		//targetPos是子弹的终点
		if(Vector3.Distance(transform.position,targetPos) > 0.5f )
		{
			
			float step = Time.deltaTime * speed;
			transform.position = Vector3.MoveTowards(transform.position,targetPos,step);
			Hit();
		}else
		{
			Destroy(gameObject);
		}
	}
	
	bool CheckUnit(BaseCharacter chara)
	{
		for(int i=0;i<units.Count;i++)
		{
			if(chara == units[i])
			{
				return true;
			}
		}
		return false;
	}
}
