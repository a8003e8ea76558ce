/*
 * Unity component for the battlefield border whose Start, Update and trigger-enter callbacks have
 * empty bodies.
 */
using UnityEngine;

public class BattlefieldBorder : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
    void OnTriggerEnter(Collider other)
    {
        
    }
}
