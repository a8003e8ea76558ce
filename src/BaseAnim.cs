using UnityEngine;

public class BaseAnim : MonoBehaviour
{
    public Animator[] anim;
    public BaseCharacter unit;
    public float speed;

    public void Update()
    {
    }

    public virtual void Shoot()
    {
    }

    public virtual void Die()
    {
    }
}
