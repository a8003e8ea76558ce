/*
 * Timed component: Apply schedules Remove after duration seconds, and Remove destroys the
 * component.
 */
using UnityEngine;


public class BaseBuff : MonoBehaviour
{

	public float duration;


	public virtual void Apply()
	{
		
		Invoke("Remove", duration);
	}

	public virtual void Remove()
	{
		Destroy(this);
	}

}
