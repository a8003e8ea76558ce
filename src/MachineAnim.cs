/*
 * Base for vehicle animations that runs BaseAnim's update and then the overridable texture hook
 * each frame. On death it triggers Die on the first one or two Animators and destroys matObj.
 */
using UnityEngine;

public class MachineAnim : BaseAnim {
    public Material mat;
    public Transform matObj;
    public float UVSpeed;
    public float playSpeed = 1;
	public void Update () {
        base.Update();
        MatAnimation();
	}
    public virtual void MatAnimation()
    {

    }
    public override void Die()
    {
        if (anim.Length > 1)
        {
            anim[0].SetTrigger("Die");
            anim[1].SetTrigger("Die");
        }
        else
        {
            anim[0].SetTrigger("Die");
        }
        if (matObj != null)
        {
            Destroy(matObj.gameObject);
        }
    }
}
