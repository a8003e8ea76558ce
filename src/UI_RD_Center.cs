/*
 * Lets the player browse every army unit, compare its current and next-level stats, and activate
 * or upgrade it by spending resources and items. On Start a coroutine spawns one CharacterGrid per
 * army entry, one per frame, and then selects the first grid. Each grid click sets currentGrid and
 * calls Refresh, which redraws every label and rebuilds the item cost list. UpgradeCharacter reads
 * the maxLevel that Refresh computed, so Refresh must have run for the selected grid before an
 * upgrade is tried.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class UI_RD_Center : BaseUIPanel
{
    public CharacterGrid currentGrid;
    public SelectUIGrid selectEffect;
    public Transform gridListRoot;
    public Transform expendObjListRoot;
    public CharacterGrid characterGridPrefab;
    public ObjUIGrid expendObjGridPrefab;
    /// <summary>
    /// Assigned in Awake, so it points at whichever panel woke last.
    /// </summary>
    public static UI_RD_Center Instance;

    [Serializable]
    public class InfoLabel
    {
        public Text level;
        public Text damage;
        public Text hp;
        public Text attackRate;
        public Text defence;
        public Text attackDis;
    }

    public InfoLabel currentInfo;
    public InfoLabel nextInfo;

    [Serializable]
    public class CMProperties
    {
        public Text name;
        public Text lv;
        public Text hp;
        public Text defense;
        public Text attack;
        public Text attackDis;
        public Text moveSpeed;
        public Text attackSpeed;
        public Text people;
        public Text oil;
        public Text CD;
    }

    public CMProperties properties;
    [SerializeField]
    private Text expendText;
    [SerializeField]
    private Image charImage;
    public Text activateState;
    public GameObject tipsObj;
    public Text characterTrait;
    public Text intro;

    [SerializeField]
    private Button activate_upgrade_But;

    private List<CharacterGrid> CharacterGrids = new List<CharacterGrid>();
    /// <summary>
    /// Level cap for the selected unit, written by Refresh. It is the unit's current level when no
    /// next-level cost exists, otherwise int.MaxValue, which leaves the account-level check as the
    /// only limit.
    /// </summary>
    private int maxLevel;
    /// <summary>
    /// Height of the grid list root, recorded in Awake before any grid is spawned and passed to the
    /// layout sizing in CreateArmyList.
    /// </summary>
    private float defaultSize;
    private Coroutine expendGridRoutine;
    private void Awake()
    {
        Instance = this;
        defaultSize = gridListRoot.GetComponent<RectTransform>().sizeDelta.y;
    }
    void Start()
    {
        StartCoroutine(CreateArmyList());
    }


    public void ClickCharacterGrid(int charaId)
    {
        // Finds the unit by id among the spawned grids and replays that grid's own OnClick, the
        // same path as a tap. Ids that are absent or not spawned yet are ignored.
        CharacterGrid _grid = CharacterGrids.Find(c1 => { return c1.target.info.id == charaId; });
        if (_grid)
        {
            _grid.OnClick();
        }
    }

    public override void Show()
    {
        base.Show();
        // currentGrid is set only once something has been selected. Until then the army-list
        // coroutine makes the first selection itself; on later shows the view resets to the first
        // grid.
        if (currentGrid)
        {
            ShowDefaultItem();
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void Refresh()
    {
        if (currentGrid != null)
        {
            selectEffect.Show(currentGrid.transform);
        }

        CharacterItem item = currentGrid.target;
        // A zero next-level cost from GetCharacterCost marks the top level. Example: a unit at
        // level 5 with no level-6 cost gets maxLevel 5, and UpgradeCharacter then refuses because
        // 5 >= 5.
        BaseAsset nextLevelCost = dscore.DatabaseMgr.GetCharacterCost(currentGrid.target, false);
        BaseInfo current_Info = currentGrid.target.info;

        //升过最大等级
        if (nextLevelCost == BaseAsset.Zero)
        {
            maxLevel = currentGrid.target.info.level;
        }
        else
        {
            maxLevel = int.MaxValue;
        }

        //right infopane
        SetCharacterInfoLabel(currentInfo, currentGrid.target.info.level);
        // This call and the one above fill the right pane with stats at the current level and at
        // level + 1. Both are computed on a new BaseInfo, so the unit's own level field is never
        // assigned here.
        SetCharacterInfoLabel(nextInfo, currentGrid.target.info.level + 1);

        //left charater properties
        properties.name.text = currentGrid.target.info._name;
        // A level below 1 means the unit is not activated yet, so text is shown instead of a
        // number.
        if (current_Info.level < 1)
        {
            properties.lv.text = "Unactivated";
        }
        else
        {
            properties.lv.text = currentGrid.target.info.level.ToString();
        }
        properties.hp.text = currentGrid.target.info.baseAttribute.hp.ToString("f2");
        properties.defense.text = currentGrid.target.info.baseAttribute.defence.ToString("f2");
        properties.attack.text = currentGrid.target.info.baseAttribute.damage.ToString("f2");
        properties.attackDis.text = currentGrid.target.info.attackDistance.ToString("f2");
        properties.moveSpeed.text = currentGrid.target.info.baseAttribute.moveSpeed.ToString("f2");
        // Stats are shown with two decimals; attack rate also gets an s suffix.
        properties.attackSpeed.text = currentGrid.target.info.baseAttribute.attackRate.ToString("f2") + "s";
        properties.people.text = currentGrid.target.info.expendPeopleNum.ToString();
        properties.oil.text = currentGrid.target.info.expendOilNum.ToString();

        properties.CD.text = currentGrid.target.info.CD.ToString();

        charImage.sprite = currentGrid.icon.sprite;

        UpdateExpend(item);
        // Rebuilt on every Refresh, stopping a rebuild still running. The coroutine first removes
        // the old item grids, then adds one grid per expendObjList entry, one per frame.
        if (expendGridRoutine != null)
            StopCoroutine(expendGridRoutine);
        expendGridRoutine = StartCoroutine(CreateExpendItemGridList());

        Text t = activate_upgrade_But.GetComponentInChildren<Text>();
        // Level 0 units get the Active label and the tips object; activated units get Upgrade. The
        // same button reaches UpgradeCharacter in both cases.
        if (currentGrid.target.info.level > 0)
        {
            t.text = "Upgrade";
            tipsObj.SetActive(false);
        }
        else
        {
            t.text = "Active";
            tipsObj.SetActive(true);
        }

        intro.text = currentGrid.target.info.intro;
    }




    IEnumerator CreateExpendItemGridList()
    {
        ObjUIGrid[] objGrids = expendObjListRoot.GetComponentsInChildren<ObjUIGrid>();
        for (int i = 0; i < objGrids.Length; i++)
        {
            objGrids[i].Remove();
        }

        CharacterItem item = currentGrid.target;
        for (int i = 0; i < item.expendObjList.Count; i++)
        {
            ObjUIGrid grid = Instantiate(expendObjGridPrefab);
            grid.transform.SetParent(expendObjListRoot);
            grid.transform.localScale = Vector3.one;
            grid.Init(item.expendObjList[i]);
            // The owned count is read from the database by item id, separately from the required
            // amounts in expendObjList.
            grid.SetOwnObjNum(dscore.DatabaseMgr.GetObjectNum(grid.target.id));
            grid.onClick += OnObjGridClick;
            yield return new WaitForEndOfFrame();
        }
    }

    private void OnObjGridClick(ObjUIGrid obj)
    {
        Dialog.Instance.LogWarning(obj.target.ToDescribe());
    }

    void UpdateExpend(CharacterItem item)
    {
        // Money cost goes on the first line and rare cost on the second.
        expendText.text = item.expendRes.money + "\n" + item.expendRes.rare;
    }

    IEnumerator CreateArmyList()
    {
        RectTransform content = gridListRoot as RectTransform;
        // The content is sized once for the full army count before the loop, so it fits every grid
        // before the first one is added.
        DSExtension.SetSizeForGridLayout(content, RectTransform.Edge.Top, 115f, GameController.core.gameResources.army.Count, defaultSize, 6);
        for (int i = 0; i < GameController.core.gameResources.army.Count; i++)
        {
            CharacterGrid grid = Instantiate(characterGridPrefab);
            grid.transform.SetParent(gridListRoot);
            grid.transform.localScale = Vector3.one;
            grid.Init(GameController.core.gameResources.army[i]);
            grid.onClick += grid_onClick;
            CharacterGrids.Add(grid);
            // Spawns one grid per frame; ShowDefaultItem runs only after all grids exist.
            yield return new WaitForEndOfFrame();
        }
        ShowDefaultItem();
    }

    void grid_onClick(CharacterGrid obj)
    {
        currentGrid = obj;
        Refresh();
    }

    public void ShowDefaultItem()
    {
        // Takes the first child of the list root and selects it through OnClick, so Refresh runs
        // through the normal click handler.
        currentGrid = gridListRoot.GetChild(0).GetComponent<CharacterGrid>();
        if (currentGrid != null)
        {
            currentGrid.OnClick();
        }
    }

    public void UpgradeCharacter()
    {
        if (!currentGrid)
            return;

        CharacterItem target = currentGrid.target;

        // Checks run in order: account level, then the maxLevel from the last Refresh, then
        // resources and items. Example: with account level 3, a level-3 unit is refused, while a
        // level-0 unit passes and ends at level 1.
        if (target.info.level >= GameController.core.account.level)
        {
            Dialog.ShowMessagePane("Upgrade", "The level of units can not exceed player level");
            return;
        }

        if (currentGrid.target.info.level >= maxLevel)
        {
            Dialog.ShowMessagePane("Upgrade", "Has reached the highest level");
            return;
        }

        //扣除资源 道具
        if (GameController.core.gameResources.ResEnough(currentGrid.target.expendRes) && GameController.core.gameResources.ObjEnough(currentGrid.target.expendObjList))
        {
            // If resources or items are short, nothing happens and no message is shown. An
            // unactivated unit is first activated in the database and marked as active, then gets
            // the same level increment as an upgrade, which is how level 0 becomes 1.
            if (target.info.level < 1)
            {
                dscore.DatabaseMgr.ActivateCharacter(currentGrid.target.info.id);
                currentGrid.target.info.activateState = true;
            }

            //升级
            dscore.DatabaseMgr.UpgradeCharacterLevel(currentGrid.target.info.id);
            // The in-memory level is raised alongside the database call and init is rerun so the
            // redrawn stats match the new level. Resources and items are spent after that.
            currentGrid.target.info.level++;
            currentGrid.target.info.init();
            GameController.core.gameResources.Expend(currentGrid.target.expendRes);
            GameController.core.gameResources.ExpendObj(currentGrid.target.expendObjList);
            // Refresh redraws the panel and currentGrid.Refresh redraws the grid cell itself.
            Refresh();
            currentGrid.Refresh();
        }
    }


    void SetCharacterInfoLabel(InfoLabel label, int level)
    {
        // Works on a new BaseInfo built from the unit's info, so a level the unit has not reached,
        // such as level + 1 from Refresh, can be displayed without being set on the unit.
        BaseInfo info = new BaseInfo(currentGrid.target.info);
        info.level = level;
        info.init();
        label.level.text = info.level.ToString();
        label.hp.text = info.baseAttribute.hp.ToString("f2");
        label.defence.text = info.baseAttribute.defence.ToString("f2");
        label.damage.text = info.baseAttribute.damage.ToString("f2");
        label.attackRate.text = info.baseAttribute.attackRate.ToString("f2");
        label.attackDis.text = info.attackDistance.ToString("f2");
    }
}
