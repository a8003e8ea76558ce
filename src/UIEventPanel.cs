/*
 * Starts the selected event battle. ChallengeEvent initializes the event grid from the label and
 * asks for confirmation, then Challenge checks readiness and the remaining count, stores the
 * selection in globals and loads the event scene. Both fields must be set first.
 */
using UnityEngine;

public class UIEventPanel : MonoBehaviour
{
    [System.NonSerialized]
    public UIEventGrid currentEvent;

    [System.NonSerialized]
    public EventUILabel currentLabel;

    public void Challenge()
    {
        if (!BattleManager.IsReady)
        {
            return;
        }
        // A count of zero or less blocks entry and shows a completion message.
        if (this.currentLabel.count <= 0)
        {
            Dialog.ShowMessagePane("Completed", "This event has been completed. Please come back tomorrow");
            return;
        }
        // The globals are written before the scene load is requested.
        GlobalDefine.SELECTED_MAP = this.currentEvent.info;
        Debug.Log("rewards " + this.currentEvent.info.dropObjList.Count);
        GlobalDefine.SELECTED_EVENT = this.currentLabel;
        BattleManager.state = BattleManagerState.Standalone;
        GlobalDefine.PLAYER_FLAG = GlobalDefine.Flags.FRIEND;
        string eventSceneName = DSTranslation.GetEventSceneName(this.currentLabel.scene);
        Singleton<SceneLoader>.instance.Load(eventSceneName, false);
    }

    public void ChallengeEvent()
    {
        this.currentEvent.Init(this.currentLabel.baseEventMapID, this.currentLabel.scene, this.currentLabel.describe);
        // The readiness and count checks run only after the player confirms.
        Dialog.ShowConfirmCancelPane(this.currentLabel._name, this.currentLabel.describe, delegate
        {
            this.Challenge();
        }, null, "Challenge", "Cancel");
    }
}
