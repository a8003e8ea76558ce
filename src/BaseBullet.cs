/*
 * Moves a projectile each frame toward its target's "Point" child. Once within hitDistance it
 * applies damage through an OnAttack message, spawns an optional effect at the target's "Pt" child
 * and destroys itself. Subclasses replace Hit to change what a hit does.
 */
using UnityEngine;

public class BaseBullet : MonoBehaviour
{
	public BaseCharacter source;
	public BaseCharacter target;
	
	public float damage;

	public float speed = 10f;
	
	public float hitDistance = 0.5f;
	
	public GameObject effect;
	
	/// <summary>
	/// Must run before the first Update, since a null target makes Update destroy the bullet at
	/// once.
	/// </summary>
	public void Init(BaseCharacter source, BaseCharacter target,float damage)
	{
		this.source = source;
		this.target = target;
		this.damage = damage;
	}
	
	public virtual void Update()
	{
		if(target)
		{
			float moveDis = speed * Time.deltaTime;
			Vector3 to = target.transform.Find("Point").position;
			
			if(Vector3.Distance(transform.position,	to) < hitDistance)
			{
				//消失 命中
				Hit();
				this.enabled = false;
			}else
			{
				transform.position = Vector3.MoveTowards(transform.position,to,moveDis);
			}
		}else{
			
			Destroy(this.gameObject);
		}
	}
	
	public virtual void Hit()
	{
		//扣除敌人血量
		if(target &&  target.IsAlive())
		{
			target.gameObject.SendMessage("OnAttack",new Damage(source,damage,false));
			//播放命中效果
			if(effect != null)
			{
				//生成命中效果
				Transform effectPoint = target.transform.Find("Pt");
				if(effectPoint != null)
				{
					Instantiate(effect, effectPoint.position, Quaternion.identity);
				}
			}
		}
		
		Destroy(this.gameObject);
	}
}
