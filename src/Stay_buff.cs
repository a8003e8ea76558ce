/*
 * Buff that stops a NavMeshAgent for the buff's duration: Apply schedules Remove, saves the speed
 * and sets it to zero, and Remove restores it before destroying the component.
 */
using UnityEngine;
using UnityEngine.AI;


public class Stay_buff : BaseBuff
{
	private float originalSpeed;
	private NavMeshAgent nav;
	public override void Apply()
	{
		base.Apply();
		nav = GetComponent<NavMeshAgent>();
		originalSpeed = nav.speed;
		nav.speed = 0;
	}

	public override void Remove()
	{
		nav.speed = originalSpeed;
		Destroy(this);
	}

}
