using UnityEngine;

public class RealDamageBullet : BaseBullet
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.Update();
	}
	
	public override void Hit ()
	{
		if(target &&  target.IsAlive())
		{
			target.gameObject.SendMessage("OnAttack",new Damage(null,damage,true));
		}
		Destroy(this.gameObject);

		if(effect != null)
		{
			Instantiate(effect, transform.position, Quaternion.identity);
		}
	}
}
