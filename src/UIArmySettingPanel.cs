/*
 * Lets the player cycle through activated commanders and move activated units between that
 * commander's battle list and a rest list. Show collects commanders above level 0 and starts from
 * GlobalDefine.SELECTED_COMMANDER. It then rebuilds the view through a chain of coroutines: skills
 * first, then battle units, then rest units, each adding one entry per frame. A new rebuild stops
 * a chain still running. Moving a unit changes currentCommander.army only in
 * memory; SaveChange writes it to the database.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIArmySettingPanel : BaseUIPanel
{
    public Commander currentCommander;

    /// <summary>
    /// Index into activateComList for the commander being shown; it wraps in both directions.
    /// </summary>
    private int commanderIndex = 0;
    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text lvText;
    [SerializeField]
    private Image comImage;
    [SerializeField]
    private SkillGrid skillGridPrefab;
    [SerializeField]
    private Transform skillListRoot;
    [SerializeField]
    private CharacterUILabel_2 battlePrefab;
    [SerializeField]
    private CharacterUILabel_2 restPrefab;
    [SerializeField]
    private Transform battleListRoot;
    [SerializeField]
    private Transform restListRoot;
    [HideInInspector]
    public List<CharacterUILabel_2> battleList;
    [HideInInspector]
    public List<CharacterUILabel_2> restList;

    private float defaultBattleListHeight;
    private float defaultRestListHeight;
    private List<Commander> activateComList = new List<Commander>();

    void Awake()
    {
        defaultBattleListHeight = (battleListRoot as RectTransform).sizeDelta.y;
        defaultRestListHeight = (restListRoot as RectTransform).sizeDelta.y;
    }

    public void ShowDefaultCommanderInfo()
    {
        currentCommander = GlobalDefine.SELECTED_COMMANDER;
        commanderIndex = activateComList.IndexOf(currentCommander);
        SetComIcon();
    }

    /// <summary>
    /// False while the coroutine chain is building; set back to true at the end of
    /// CreateRestCharacterList.
    /// </summary>
    private bool refreshFinished = true;
    void UpdateCommanderInfo()
    {
        // A chain still building is for the commander shown before: it stops and the view is rebuilt.
        if (!refreshFinished)
        {
            StopAllCoroutines();
            refreshFinished = true;
        }
        if (refreshFinished)
        {
            refreshFinished = false;
            _name.text = currentCommander.ToDescribe();
            _name.text = currentCommander.info._name;
            lvText.text = "Lv. " + currentCommander.info.level;
            ClearList();
            StartCoroutine(CreateSkillUIList());
        }
    }

    void OnDisable()
    {
        // Deactivating the object stops its coroutines, so the chain might never set the flag
        // back. Resetting it here lets the next Show rebuild.
        refreshFinished = true;
    }

    public override void Show()
    {
        base.Show();
        SetActivateComList();
        ShowDefaultCommanderInfo();
        UpdateCommanderInfo();
    }

    void SetActivateComList()
    {
        activateComList.Clear();
        for (int i = 0; i < GameController.core.gameResources.commanders.Count; i++)
        {
            Commander item = GameController.core.gameResources.commanders[i];
            if (item.info.level > 0)
            {
                activateComList.Add(item);
            }
        }
    }

    public void MoveToNextCommander()
    {
        // With zero or one activated commanders there is nothing to cycle to.
        if (activateComList.Count <= 1)
        {
            Dialog.ShowMessagePane("Commander", "no more available commander");
            return;
        }

        commanderIndex++;
        // Wraps forward: with 3 commanders, index 2 becomes 3 and wraps to 0.
        if (commanderIndex > activateComList.Count - 1)
        {
            commanderIndex = 0;
        }
        currentCommander = activateComList[commanderIndex];
        UpdateCommanderInfo();
        SetComIcon();
    }


    public void MoveToLastCommander()
    {

        if (activateComList.Count <= 1)
        {
            Dialog.ShowMessagePane("Commander", "no more available commander");
            return;
        }

        commanderIndex--;
        // Wraps backward: index 0 becomes -1 and wraps to Count - 1, which is 2 for 3 commanders.
        if (commanderIndex < 0)
        {
            commanderIndex = activateComList.Count - 1;
        }
        currentCommander = activateComList[commanderIndex];
        UpdateCommanderInfo();
        SetComIcon();
    }

    void SetComIcon()
    {
        comImage.sprite = SpriteMgr.GetCommanderSprite(currentCommander.info.id, false);
    }



    IEnumerator CreateRestCharacterList()
    {
        SetRestListUISize();

        for (int i = 0; i < GameController.core.gameResources.army.Count; i++)
        {
            // Only activated units that CheckItem does not report for the commander go to the rest
            // list. SetRestListUISize applies the same filter so its count matches.
            if (GameController.core.gameResources.army[i].info.level < 1)
            {
                continue;
            }
            if (currentCommander.CheckItem(GameController.core.gameResources.army[i].info.id))
            {
                continue;
            }

            CharacterUILabel_2 label = CreateCharacterLabel(GameController.core.gameResources.army[i], restListRoot, false);
            restList.Add(label);
            yield return new WaitForEndOfFrame();
        }
        // Last step of the chain started in UpdateCommanderInfo.
        refreshFinished = true;
    }

    public void ClickCharacterByIdToBattle(int id)
    {
        CharacterUILabel_2 label = restList.Find(c => { return c.target.info.id == id; });
        if (label)
        {
            label.ToBattle();
        }
    }

    void SetRestListUISize()
    {
        // The loop counts rest entries, and the height comes from defaultRestListHeight.
        RectTransform restListRect = restListRoot as RectTransform;
        int restCount = 0;
        for (int i = 0; i < GameController.core.gameResources.army.Count; i++)
        {
            if (GameController.core.gameResources.army[i].info.level < 1)
            {
                continue;
            }
            if (currentCommander.CheckItem(GameController.core.gameResources.army[i].info.id))
            {
                continue;
            }
            restCount++;
        }
        DSExtension.SetSizeForGridLayout(restListRect, RectTransform.Edge.Top, 110f, restCount, defaultRestListHeight, 3);
    }

    IEnumerator CreateBattleCharacterList()
    {
        //Create
        for (int i = 0; i < currentCommander.army.Count; i++)
        {


            battleList.Add(CreateCharacterLabel(currentCommander.army[i], battleListRoot, true));
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine(CreateRestCharacterList());
    }


    CharacterUILabel_2 CreateCharacterLabel(CharacterItem item, Transform parent, bool isBattle)
    {
        CharacterUILabel_2 label = null;
        if (isBattle)
        {
            label = Instantiate(battlePrefab);
        }
        else
        {
            label = Instantiate(restPrefab);
        }
        label.transform.SetParent(parent);
        label.transform.localScale = Vector3.one;
        label.Init(item);
        // The unit count is reloaded from the database on every label creation and overwrites the
        // in-memory num.
        label.target.info.num = dscore.DatabaseMgr.GetCharacterNum(label.target.info.id);

        return label;
    }

    void ClearList()
    {
        for (int i = 0; i < battleList.Count; i++)
        {
            //删除资源对象
            battleList[i].OnDelete();

        }
        battleList.Clear();

        for (int i = 0; i < restList.Count; i++)
        {
            //删除资源对象
            restList[i].OnDelete();

        }
        restList.Clear();
    }

    public void SetCharacterBattle(CharacterItem item)
    {
        // The army is changed before SetRestListUISize, so the count uses the updated CheckItem
        // results. The rest label is deleted and a new battle label is created, not moved.
        currentCommander.army.Add(item);
        SetRestListUISize();
        CharacterUILabel_2 removedLabel = GetLabelById(restList, item.info.id);
        restList.Remove(removedLabel);
        removedLabel.OnDelete();
        battleList.Add(CreateCharacterLabel(item, battleListRoot, true));
    }

    public void SetCharacterRest(CharacterItem item)
    {
        // Mirror of SetCharacterBattle: remove from the army, resize, then replace the battle
        // label with a new rest label.
        currentCommander.army.Remove(item);
        SetRestListUISize();
        CharacterUILabel_2 removedLabel = GetLabelById(battleList, item.info.id);
        battleList.Remove(removedLabel);
        removedLabel.OnDelete();
        restList.Add(CreateCharacterLabel(item, restListRoot, false));
    }

    CharacterUILabel_2 GetLabelById(List<CharacterUILabel_2> list, int id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].target.info.id == id)
            {
                return list[i];
            }
        }
        // If no id matches, the first label of the list is returned.
        return list[0];
    }

    public void SaveChange()
    {
        // This is the only call here that writes the army edits from SetCharacterBattle and
        // SetCharacterRest to the database.
        dscore.DatabaseMgr.SaveCommanderArmy(currentCommander);
    }

    public override void Hide()
    {
        base.Hide();

        GameController.core.gameResources.InitCommanders();
    }

    IEnumerator CreateSkillUIList()
    {
        // Old skill grids are removed before new ones are added; once all are added, the battle
        // list coroutine starts.
        SkillGrid[] grids = skillListRoot.GetComponentsInChildren<SkillGrid>();
        for (int i = 0; i < grids.Length; i++)
        {
            grids[i].Remove();
        }

        Commander com = currentCommander;
        for (int i = 0; i < com.skillinfoList.Count; i++)
        {
            SkillGrid grid = Instantiate(skillGridPrefab);
            grid.transform.SetParent(skillListRoot);
            grid.transform.localScale = Vector3.one;
            grid.Init(com.skillinfoList[i]);
            // Init runs twice: first with the stored entry, then with the details GetSkillInfo
            // returns for the grid's info.
            grid.Init(dscore.DatabaseMgr.GetSkillInfo(grid.info));
            grid.onClick += grid_onClick;
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine(CreateBattleCharacterList());
    }

    private void grid_onClick(SkillGrid obj)
    {
        Dialog.Instance.LogWarning(obj.info.ToDescribe());
    }

    public void SelectCommander()
    {
        // Sets both the global selection that ShowDefaultCommanderInfo reads on the next Show and
        // the account's current commander id.
        GlobalDefine.SELECTED_COMMANDER = currentCommander;
        GameController.core.account.currCommand = currentCommander.info.id;
    }


}
