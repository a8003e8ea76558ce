/*
 * Tank variant of MachineAnim whose Awake collects child Animators, the labelled unit and the
 * track mesh's second material, which scrolls vertically while speed exceeds 0.1.
 */
using UnityEngine;

public class TankAnim : MachineAnim {

	void Awake () {
        anim = transform.GetComponentsInChildren<Animator>();
        unit = GetComponent<CharacterLabel>().target;
        mat = transform.Find("1-tank/downAnim/tank").GetComponent<SkinnedMeshRenderer>().materials[1];
	}

    public override void MatAnimation()
    {
        if (mat != null && speed>0.1f)
        {
            mat.SetTextureOffset("_MainTex", new Vector2(0, Time.time * UVSpeed));
        
        }
    }
}
