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
        if (GameController.core.account.level < 6)
        {
            //事件未解锁
            Dialog.ShowMessagePane("Event", "Event unlock at level " + 6);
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
        if (GameController.core.account.level < 11)
        {
            //竞技场未解锁
            Dialog.ShowMessagePane("Arena", "Arena unlock at level " + 11);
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
        if(GameController.core.account.level < 10)
        {
            return;
        }
        ShowPanel(5);
    }

    public void OnRefineryBtnClick() {
        if (GameController.core.account.level < 5) {
            return;
        }
        ShowPanel(11);
    }

    public void OnInfantryBtnClick()
    {
        if (GameController.core.account.level < 4)
        {
            return;
        }
        UI_CharacterMakePane characterMakePane = GetPanel(6) as UI_CharacterMakePane;
        characterMakePane.SetMakeType(true);
        ShowPanel(6);
        UIPanelGroup panelGroup = characterMakePane.GetComponentInChildren<UIPanelGroup>();
        panelGroup.ShowPanel(0);
    }

    public void OnMachineBtnClick()
    {
        if (GameController.core.account.level < 4)
        {
            return;
        }
        UI_CharacterMakePane characterMakePane = GetPanel(6) as UI_CharacterMakePane;
        characterMakePane.SetMakeType(false);
        ShowPanel(6);
        UIPanelGroup panelGroup = characterMakePane.GetComponentInChildren<UIPanelGroup>();
        panelGroup.ShowPanel(0);
    }




}
