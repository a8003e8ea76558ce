/*
 * Plays a character's animations from battle events. Start records the position and registers
 * onCharacterShoot and onCharacterDie by method name; OnDestroy deregisters them. The handlers act
 * only when the event's character is this unit. Update tracks movement speed every frame.
 */
using dscore;
using UnityEngine;
using Time = UnityEngine.Time;

public class BaseAnim : MonoBehaviour
{
    public Animator[] anim;
    public BaseCharacter unit;
    public float speed;
    private Vector3 lastPosition;

    public void Start()
    {
        lastPosition = transform.position;
        EventModule.registerOut("onCharacterShoot", this, "onCharacterShoot");
        EventModule.registerOut("onCharacterDie", this, "onCharacterDie");
    }

    void OnDestroy()
    {
        EventModule.deregisterOut(this);
    }

    public void Update()
    {
        // Speed is in units per second. For example, moving 0.5 units in a 0.02 s frame gives 25.
        speed = Vector3.Distance(transform.position, lastPosition) / Time.deltaTime;
        lastPosition = transform.position;
    }

    public void onCharacterShoot(BaseCharacter character)
    {
        if (character == unit)
        {
            Shoot();
        }
    }

    public void onCharacterDie(BaseCharacter character)
    {
        if (character == unit)
        {
            Die();
        }
    }

    /// <summary>
    /// Only the first Animator gets the trigger; subclasses can override this.
    /// </summary>
    public virtual void Shoot()
    {
        anim[0].SetTrigger("Shoot");
    }

    public virtual void Die()
    {
        anim[0].SetTrigger("Die");
    }
}
