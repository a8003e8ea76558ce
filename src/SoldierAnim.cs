/*
 * Soldier animation that adds only an animation speed multiplier defaulting to 1 to BaseAnim.
 */
using UnityEngine;

public class SoldierAnim : BaseAnim {
    public float animSpeed=1f;


}
