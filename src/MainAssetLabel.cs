/*
 * Holds references to the text fields for oil, money, rare, people and iron totals.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainAssetLabel : MonoBehaviour {
    public Text oil;
    public Text money;
    public Text rare;
    public Text people;
    
    public Text iron;
    void Start() {

    }
    
    // Update is called once per frame
    void Update() {

    }
    public void Init() {

    }
}
