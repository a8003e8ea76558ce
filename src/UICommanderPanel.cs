/*
 * Commander screen: Start makes one label per commander and clicks the first. Each selection calls
 * Refresh, which rebuilds the description, cost, required objects and skill list from the
 * database. Clicking a skill shows its text and cost. UpgradeCommander and UpgradeSkill check
 * resources and objects, spend them, save the change, reload commanders and redraw.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UICommanderPanel : BaseUIPanel
{
    public CommanderUILabel currentLabel;
    public SkillGrid currentSkill;
    public Transform labelListRoot;
    public Transform skillListRoot;
    public Transform expendObjListRoot;
    public CommanderUILabel labelPrefab;
    public SkillGrid skillGridPrefab;
    public ObjUIGrid expendObjGridPrefab;
    [SerializeField]
    private Text desText;
    [SerializeField]
    private Text expendText;
    [SerializeField]
    private Text skillText;
    [SerializeField]
    private Button activate_upgrade_But;

    void Start()
    {
        for (int i = 0; i < GameController.core.gameResources.commanders.Count; i++)
        {
            CommanderUILabel label = Instantiate(labelPrefab);
            label.transform.SetParent(labelListRoot);
            label.Init(GameController.core.gameResources.commanders[i]);
            label.onClick += label_onClick;
        }
        // The first child of labelListRoot must be a label, so at least one commander is needed.
        labelListRoot.GetChild(0).GetComponent<CommanderUILabel>().OnClick();
    }

    void label_onClick(CommanderUILabel obj)
    {
        currentLabel = obj;
        Refresh();
    }

    public void Refresh()
    {
        Commander commander = currentLabel.target;
        // Cost info is reloaded on every refresh so that it matches the current level.
        commander.info = dscore.DatabaseMgr.GetActCommCost(commander.info);
        commander.SetCostObj();
        currentLabel.RefreshUI();
        desText.text = commander.info.des;
        expendText.text = commander.info.expend.ToDescription(true);
        // Level 0 means not yet active, so the button reads Active; from level 1 on it reads
        // Upgrade.
        activate_upgrade_But.GetComponentInChildren<Text>().text = commander.info.level > 0 ? "Upgrade" : "Active";

        ObjUIGrid[] objGrids = expendObjListRoot.GetComponentsInChildren<ObjUIGrid>();
        for (int i = 0; i < objGrids.Length; i++)
        {
            objGrids[i].Remove();
        }
        for (int i = 0; i < commander.costObjList.Count; i++)
        {
            ObjUIGrid grid = Instantiate(expendObjGridPrefab);
            grid.transform.SetParent(expendObjListRoot);
            grid.Init(commander.costObjList[i]);
            // Each cost object shows owned over required, such as 2/5.
            grid.SetOwnObjNum(dscore.DatabaseMgr.GetObjectNum(grid.target.id));
        }

        SkillGrid[] grids = skillListRoot.GetComponentsInChildren<SkillGrid>();
        for (int i = 0; i < grids.Length; i++)
        {
            grids[i].Remove();
        }
        // The skill grids are rebuilt, so the old selection and its text are cleared.
        currentSkill = null;
        skillText.text = string.Empty;
        for (int i = 0; i < commander.skillinfoList.Count; i++)
        {
            SkillGrid grid = Instantiate(skillGridPrefab);
            grid.transform.SetParent(skillListRoot);
            grid.Init(dscore.DatabaseMgr.GetSkillInfo(commander.skillinfoList[i]));
            grid.onClick += skill_onClick;
        }
    }

    void skill_onClick(SkillGrid obj)
    {
        currentSkill = obj;
        // The cost shown below is read from the grid after this database call.
        dscore.DatabaseMgr.GetSkillExpend(obj);
        skillText.text = obj.info.describe + "\n" + obj.expendRes.ToDescription(true) + " " + obj.expentObj._name + " x" + obj.expentObj.num;
    }

    public void UpgradeCommander()
    {
        Commander commander = currentLabel.target;
        // A zero cost marks the top level.
        if (commander.info.expend == BaseAsset.Zero)
        {
            Dialog.ShowMessagePane("Upgrade", "Has reached the highest level");
            return;
        }
        // Resources and objects are both checked before anything is spent; if either falls short,
        // nothing happens.
        if (GameController.core.gameResources.ResEnough(commander.info.expend) && GameController.core.gameResources.ObjEnough(commander.costObjList))
        {
            GameController.core.gameResources.Expend(commander.info.expend);
            GameController.core.gameResources.ExpendObj(commander.costObjList);
            dscore.DatabaseMgr.UpgradeCommanderLevel(commander.info.id);
            // commander.info was read before the upgrade, so a level below 1 here means this
            // upgrade was the activation.
            if (commander.info.level < 1)
            {
                dscore.DatabaseMgr.ActivateCommander(commander.info.id);
            }
            // Commanders are reloaded so that Refresh sees the saved level.
            GameController.core.gameResources.InitCommanders();
            Refresh();
        }
    }

    public void UpgradeSkill()
    {
        // Unity's bool test also treats a destroyed grid as missing, so nothing runs without a
        // selected skill.
        if (!currentSkill)
            return;

        if (currentSkill.info.level >= GlobalDefine.COMMANDER_SKILL_LEVEL_MAX)
        {
            Dialog.ShowMessagePane("Upgrade", "Has reached the highest level");
            return;
        }

        List<DSObject> objs = new List<DSObject> { currentSkill.expentObj };
        if (GameController.core.gameResources.ResEnough(currentSkill.expendRes) && GameController.core.gameResources.ObjEnough(objs))
        {
            GameController.core.gameResources.Expend(currentSkill.expendRes);
            GameController.core.gameResources.ExpendObj(objs);
            // The level is raised in memory and then saved through the commander.
            currentSkill.info.level++;
            dscore.DatabaseMgr.SaveCommanderSkill(currentLabel.target);
            GameController.core.gameResources.InitCommanders();
            // Re-initialising redraws the level text, and re-selecting recomputes the cost for the
            // next level.
            currentSkill.Init(currentSkill.info);
            skill_onClick(currentSkill);
        }
    }
}
