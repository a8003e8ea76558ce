/*
 * Finishes the selected event when a station not on the player's side dies. It listens for
 * onStationDie from Start until destruction and grants no reward itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Event3Settlement : MonoBehaviour {
    


    void Start()
    {
        dscore.EventModule.registerOut("onStationDie", this, "onStationDie");
    }

    private void OnDestroy()
    {
        dscore.EventModule.deregisterOut(this);
    }

    public void onStationDie(BaseCharacter character)
    {
        if (character.combat_flag != GlobalDefine.PLAYER_FLAG)
        {
            dscore.DatabaseMgr.FinishEvent(GlobalDefine.SELECTED_EVENT.id);
            GlobalDefine.SELECTED_EVENT.Check();
        }

    }

  
}
