/*
 * Each update, the tank steers its navigation agent toward a live target until within disc
 * distance, then stops, turns the barbette step by step and attacks only once aimed; dying plays a
 * random clip first.
 */
using UnityEngine;

public class TankAgent : BaseCharacterUnit
{
    public Transform barbette;  // the cannon rotation mount

	public AudioClip[] dieSound;

    public override bool Aiming()
    {
        Vector3 wantedDir = (target.center.position - center.position).normalized;
        // Turns at most rotSpeed times frame time radians per frame, so the mount sweeps instead
        // of snapping.
        Vector3 newDir = Vector3.RotateTowards(barbette.forward, wantedDir, info.rotSpeed * Time.deltaTime, 0.0f);
        barbette.rotation = Quaternion.LookRotation(newDir);
        // The dot of two unit vectors is the cosine of the remaining angle; a threshold of 0.99
        // passes within about 8 degrees.
        return Vector3.Dot(barbette.forward, wantedDir) >= aimingThreshold;
    }

    public override void UpdateMovement()
    {
        if (target && target.IsAlive())
        {
            // out of attack distance, set pursuit pos to current target position
            if (Vector3.Distance(target.transform.position, transform.position) > GetDiscDistance())
            {
                // keep chasing
                if (IsAlive() && target.IsAlive())
                {
                    agent.destination = target.transform.position;
                }

				// still chasing, so don't stop and attack, just keep aiming 
                agent.autoBraking = false;

                Aiming();
            }
            // in attack distance
            else
            {
                agent.autoBraking = true;

                if (IsAlive())
                {
                    // Using its own position as destination halts the agent where it stands.
                    agent.destination = transform.position;
                }

                // aimed before attack begins
                if (Aiming())
                {
                    Attack();
                }
            }
        }
    }

	public override void Die ()
	{
		PlayDieSound ();
		base.Die ();
	}

	protected void PlayDieSound()
	{
		if (GameSetting.Instance.AudioEffectSwitch) {
			if (dieSound.Length < 1)
				return;
			
			AudioSource a = GetComponent<AudioSource> ();
			// The integer Range excludes its upper bound, so the index stays within the array.
			a.clip = dieSound [Random.Range (0, dieSound.Length)];
			a.Play ();
		}
	}
}
