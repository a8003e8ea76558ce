/*
 * Jeep variant of MachineAnim whose Awake gathers child Animators, the labelled unit and the wheel
 * material, which MatAnimation scrolls by time times UVSpeed while speed exceeds 0.1.
 */
using UnityEngine;

public class JeepAnim : MachineAnim {

	void Awake () {
        anim = transform.GetComponentsInChildren<Animator>();
        unit = GetComponent<CharacterLabel>().target;
        mat = transform.Find("1-Jeep/1-jipuche_lunzi").GetComponent<MeshRenderer>().material;
    }

    public override void MatAnimation()
    {
        if (mat != null && speed>0.1f)
        {
            mat.SetTextureOffset("_MainTex", new Vector2(0, Time.time * UVSpeed));
        
        }
    }
    public override void Shoot()
    {
        base.Shoot();
        // After the base shot, the first Animator runs at playSpeed only while its base layer is
        // in Shoot, and at normal speed otherwise.
        if (anim[0].GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Shoot"))
        {
            anim[0].speed = playSpeed;
        }
        else
        {
            anim[0].speed = 1;
        }
    }
}
