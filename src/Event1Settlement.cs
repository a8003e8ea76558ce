/*
 * Counts enemy losses during an event battle and pays a reward when a station dies. On Start it
 * subscribes by name to onStationDie and onCharacterDie, and it unsubscribes on destroy. Each
 * enemy death adds that character's expendPeopleNum to count and refreshes both labels. A station
 * death turns count into money, adds it to the stored assets, and marks the selected event
 * finished.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Event1Settlement : MonoBehaviour
{

    public Text countText;

    public Text bonusText;

    /// <summary>
    /// Protected so Event2Settlement can reuse it to count the player's own losses.
    /// </summary>
    protected int count = 0;

    private int totalReward = 0;




    void Start()
    {
        dscore.EventModule.registerOut("onStationDie", this, "onStationDie");
        dscore.EventModule.registerOut("onCharacterDie", this, "onCharacterDie");
        RefreshUI();
    }

    private void OnDestroy()
    {
        dscore.EventModule.deregisterOut(this);
    }

  

    virtual public void onStationDie(BaseCharacter character)
    {

        BaseAsset asset = new BaseAsset();

        int difficulty = GlobalDefine.SELECTED_EVENT.difficulty;
        // Reward is count × 100 × (2·difficulty + 1); for example, count 30 at difficulty 2 pays
        // 30 × 100 × 5 = 15000.
        asset.money += count * 100 * (difficulty * 2 + 1);
        dscore.DatabaseMgr.AddBaseAsset(asset);

        Dialog.Instance.LogWarning("Finished,reward：" + asset.ToDescription(true), 1);
        dscore.DatabaseMgr.FinishEvent(GlobalDefine.SELECTED_EVENT.id);
        GlobalDefine.SELECTED_EVENT.Check();

    }


    virtual public void onCharacterDie(BaseCharacter character)
    {


        // Only characters not on the player's side add to count.
        if (character.combat_flag != GlobalDefine.PLAYER_FLAG)
        {
            count += character.info.expendPeopleNum;
            RefreshUI();
        }
    }

    virtual protected void RefreshUI()
    {
        countText.text = "Kill enemy：" + count;
    

        int difficulty = GlobalDefine.SELECTED_EVENT.difficulty;
        bonusText.text = "Rewards：" + count * 100 * (difficulty * 2 + 1);

        // Colours change only when count lands exactly on these values; because count grows by
        // expendPeopleNum, it can pass a value without matching it.
        if (count == 50)
        {
            countText.color = Color.cyan;
        }
        else if (count == 100)
        {

            countText.color = Color.red;
        }
        else if(count==200)
        {

            countText.color = new Color(0.5f,0.5f,1,1);
        }


        if (count == 150)
        {
            bonusText.color = Color.red;
        }
    }
}
