using UnityEngine;
using UnityEngine.AI;


public class Stay_buff : BaseBuff
{
	private float speed;
	private NavMeshAgent nav;
	public override void Apply()
	{
		base.Apply();
		nav = GetComponent<NavMeshAgent>();
		speed = nav.speed;
		nav.speed = 0;
	}

	public override void Remove()
	{
		nav.speed = speed;
		Destroy(this);
	}

}
