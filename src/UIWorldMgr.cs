/*
 * Maps each world-menu button to a panel id in the inherited panel group, so the ids must match
 * the panelID values of the listed panels. The event and arena buttons explain their level
 * requirement when locked. The equipment, refinery and character buttons do nothing below their
 * level.
 */
using UnityEngine;

public class UIWorldMgr : UIPanelGroup
{
    public void OnBuildBtnClick() {
        ShowPanel(1);
    }

    public void OnArmyBtnClick()
    {
        ShowPanel(2);
    }

    public void OnEventBtnClick()
    {
        // Reaching the limit exactly is enough to unlock.
        if (GameController.core.account.level < GlobalDefine.DisableLimit.EVENT)
        {
            //事件未解锁
            Dialog.ShowMessagePane("Event", "Event unlock at level " + GlobalDefine.DisableLimit.EVENT);
            return;
        }
        ShowPanel(12);
    }

    public void OnBagBtnClick()
    {
        ShowPanel(8);
    }

    public void OnArenaBtnClick()
    {
        if (GameController.core.account.level < GlobalDefine.DisableLimit.ARENA)
        {
            //竞技场未解锁
            Dialog.ShowMessagePane("Arena", "Arena unlock at level " + GlobalDefine.DisableLimit.ARENA);
            return;
        }
        ShowPanel(10);
    }

    public void OnStoreBtnClick()
    {
        ShowPanel(7);
    }

    public void OnCommanderBtnClick()
    {
        ShowPanel(3);
    }

    public void OnRDCenterBtnClick()
    {
        ShowPanel(4);
    }

    public void OnEquipmentBtnClick()
    {
        if(GameController.core.account.level < GlobalDefine.DisableLimit.CHARACTER_STRENGTHEN)
        {
            return;
        }
        ShowPanel(5);
    }

    public void OnRefineryBtnClick() {
        if (GameController.core.account.level < GlobalDefine.DisableLimit.REFINERY) {
            return;
        }
        ShowPanel(11);
    }

    public void OnInfantryBtnClick()
    {
        if (GameController.core.account.level < GlobalDefine.DisableLimit.CHARACTER_CREATE)
        {
            return;
        }
        // Panel 6 is shared by infantry and machine creation. The make type is therefore set
        // before the panel is shown, and its nested panel group is sent back to sub-panel 0 each
        // time.
        UI_CharacterMakePane characterMakePane = GetPanel(6) as UI_CharacterMakePane;
        characterMakePane.SetMakeType(true);
        ShowPanel(6);
        UIPanelGroup panelGroup = characterMakePane.GetComponentInChildren<UIPanelGroup>();
        panelGroup.ShowPanel(0);
    }

    public void OnMachineBtnClick()
    {
        if (GameController.core.account.level < GlobalDefine.DisableLimit.CHARACTER_CREATE)
        {
            return;
        }
        UI_CharacterMakePane characterMakePane = GetPanel(6) as UI_CharacterMakePane;
        // Same flow as the infantry button, with the make type set to false.
        characterMakePane.SetMakeType(false);
        ShowPanel(6);
        UIPanelGroup panelGroup = characterMakePane.GetComponentInChildren<UIPanelGroup>();
        panelGroup.ShowPanel(0);
    }




}
