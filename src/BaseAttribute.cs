/*
 * Bundles five unit stats into a value type that can be added together or scaled as a whole, with
 * a readable text form for logging.
 */
using UnityEngine;

[System.Serializable]
public struct BaseAttribute
{
	public float damage;
	public float hp;
	public float defence;
	public float moveSpeed;
	public float attackRate;
	
	
	public BaseAttribute(float damage,float hp, float defence,float moveSpeed,float attackRate)
	{
		this.damage = damage;
		this.hp = hp;
		this.moveSpeed = moveSpeed;
		this.attackRate = attackRate;
		this.defence = defence;
	}
	
	/// <summary>
	/// Because the struct arrives by value, l is a copy, so summing fields into it leaves the
	/// caller's operand unchanged.
	/// </summary>
	public static BaseAttribute operator + (BaseAttribute l,BaseAttribute r)
	{
		l.damage += r.damage;
		l.attackRate += r.attackRate;
		l.defence += r.defence;
		l.hp += r.hp;
		l.moveSpeed += r.moveSpeed;
		return l;
	}
	
	/// <summary>
	/// Scales every stat by the same factor, for example 0.5 turns hp 200 and damage 30 into 100
	/// and 15.
	/// </summary>
	public static BaseAttribute operator * (BaseAttribute l,float r)
	{
		l.damage *= r;
		l.attackRate *= r;
		l.defence *= r;
		l.hp *= r;
		l.moveSpeed *= r;
		return l;
	}
	
	public override string ToString ()
	{
		return string.Format ("attack:"+damage+",defence:"+defence+",hp:"+hp
			+",attack speed:"+attackRate+",move speed :"+moveSpeed);
	}
}
