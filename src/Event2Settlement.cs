/*
 * Variant of Event1Settlement in which count tracks the player's own losses and eats into a fixed
 * bonus. The player's station dying pays nothing, while any other station's death pays what is
 * left and finishes the event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Event2Settlement : Event1Settlement
{

    
    public override void onCharacterDie(BaseCharacter character)
    {


        if (character.combat_flag == GlobalDefine.PLAYER_FLAG)
        {
            count += character.info.expendPeopleNum;
            RefreshUI();
        }
    }

    public override void onStationDie(BaseCharacter character)
    {
        // Losing the player's own station gives no reward and leaves the event unfinished.
        if (character.combat_flag == GlobalDefine.PLAYER_FLAG)
        {
            return;
        }

        BaseAsset asset = new BaseAsset();

        int difficulty = GlobalDefine.SELECTED_EVENT.difficulty+1;
        // Remaining = max(0, bonus − count × 100) × (difficulty + 1)². For example, bonus 5000
        // with count 12 at difficulty 1 gives (5000 − 1200) × 4 = 15200.
        asset.money = Mathf.Max(0, GlobalDefine.SELECTED_EVENT.bonus - count * 100) * (difficulty*difficulty);
        dscore.DatabaseMgr.AddBaseAsset(asset);

        Dialog.Instance.LogWarning("Finished,rewards：" + asset.ToDescription(true));
        dscore.DatabaseMgr.FinishEvent(GlobalDefine.SELECTED_EVENT.id);
        GlobalDefine.SELECTED_EVENT.Check();

    }

    protected override void RefreshUI()
    {
        countText.text = "Death toll：" + count;

        int difficulty = GlobalDefine.SELECTED_EVENT.difficulty + 1;
        // Shows the same figure that onStationDie would pay at this moment.
        bonusText.text = "Remaining：" + Mathf.Max(0, GlobalDefine.SELECTED_EVENT.bonus - count * 100) * (difficulty * difficulty);

        if (count == 50)
        {
            countText.color = Color.cyan;
        }
        else if (count == 100)
        {

            countText.color = Color.red;
        }
        else if (count == 200)
        {

            countText.color = new Color(0.5f, 0.5f, 1, 1);
        }


        if (count == 150)
        {
            bonusText.color = Color.red;
        }
    }
}
