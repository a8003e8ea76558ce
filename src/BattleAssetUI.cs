/*
 * Every frame, writes the battle asset manager's oil and people counts into two texts as
 * current/limit, for example 40/100 for 40 oil out of a maximum of 100.
 */
using dscore;
using UnityEngine;
using UnityEngine.UI;

public class BattleAssetUI : MonoBehaviour
{
    public BattleAssetManager assetManager;
    public Text oilNumText;
    public Text peopleNumText;
    public bool isBattleComplete = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        ShowAssetUI();
    }

    void ShowAssetUI()
    {
        oilNumText.text = assetManager.info.oil + "/" + assetManager.info.maxOil;
        peopleNumText.text = assetManager.info.people + "/" + assetManager.info.peopleLimit;
    }
}
