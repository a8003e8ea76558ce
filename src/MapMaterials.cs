/*
 * Holds the region material palette and publishes itself through the static instance in Awake for
 * Map to read. Output arrays are indexed by output level minus one.
 */
using UnityEngine;

public class MapMaterials : MonoBehaviour {
    public static MapMaterials instance;
    public Material select;
    public Material canOccupy;
    public Material[] occupy;
    public Material cannotOccupy;
    public Material none;
    public Material[] money;
    public Material[] oil;
    public Material[] iron;
    public Material[] rare;

    void Awake() {
        instance = this;
    }
}
