/*
 * Each frame scans scanRadius and detonates through Bomb's Hit as soon as a BaseCharacter-tagged
 * unit from a side other than flags is found.
 */
using UnityEngine;

public class Mine : Bomb
{
	public float scanRadius;
	void Update()
	{
		Collider[] hitArray = Physics.OverlapSphere(transform.position,scanRadius);
		
		for(int i=0;i<hitArray.Length;i++)
		{
			if(hitArray[i].tag == "BaseCharacter" )
			{
				CharacterLabel lab =  hitArray[i].GetComponent<CharacterLabel>();
				if(lab == null) continue;
				BaseCharacter chara = lab.target;
				
				if(chara.combat_flag != flags)
				{
					Hit();
				}
			}
		}
	}
}
