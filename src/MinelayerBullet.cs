/*
 * Applies AOEBullet's area hit, then spawns effectAOE at the impact point.
 */
using UnityEngine;

public class MinelayerBullet : AOEBullet
{
	public GameObject effectAOE;
	public override void Hit ()
	{
		base.Hit();
		Instantiate(effectAOE,transform.position,Quaternion.identity);
	}
}
