/*
 * Raises the BattleAssetManager's maxOil by info.oil on Start and lowers it by the same amount on
 * destroy, but only if needResume is still true. The bonus therefore lasts only while this
 * component exists.
 */
using UnityEngine;
using dscore;

public class BaseBattleManager : MonoBehaviour {
    public bool isTest;
    public bool needResume = true;
    public BaseBattleManager() {
    }

    public BattleAssetManager assetManager;
    public BattleManagerInfo info;

    // Use this for initialization
    public void Start() {
        assetManager = GetComponent<BattleAssetManager>();
        Apply();
    }

    // Update is called once per frame
    public void Update() {
        // Setting isTest destroys this component on the next frame. OnDestroy then removes the oil
        // bonus again.
        if (isTest) {
            isTest = false;
            Destroy(this);
        }
    }

    public void OnDestroy() {
        if (needResume) {
            Remove();
        }
    }
    public void Apply() {
        assetManager.info.maxOil += info.oil;
    }

    public void Remove() {
        assetManager.info.maxOil -= info.oil;
    }
}

[System.Serializable]
public class BattleManagerInfo {
    //石油储量
    public int oil;
}
