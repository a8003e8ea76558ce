/*
 * Cannon variant of MachineAnim whose Awake collects child Animators, the labelled unit and the
 * lower mesh's second material, which scrolls vertically while speed exceeds 0.1.
 */
using UnityEngine;

public class HuoPaoAnim : MachineAnim {
    void Awake() {
        anim = transform.GetComponentsInChildren<Animator>();
        unit = GetComponent<CharacterLabel>().target;
        mat = transform.Find("HuoPao/down/Animate/huopao").GetComponent<SkinnedMeshRenderer>().materials[1];
    }

    public override void MatAnimation() {
        if (mat != null && speed > 0.1f) {
            mat.SetTextureOffset("_MainTex", new Vector2(0, Time.time * UVSpeed));

        }
    }
}
