/*
 * Shows one enhancement of a unit type, with its current level, resource cost and a grid of
 * required items, and spends those to raise the level. Refresh reloads level and cost from
 * DatabaseMgr, parses the item cost string into expendObjList, then rebuilds the item grid.
 * UpgradeEnhanceLevel checks the level cap and stock, spends, upgrades and calls Refresh again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CharacterEhUILabel : MonoBehaviour {
    public ArmourType type;
    public EnhanceType ehType;
    public int currentLevel;
    [SerializeField]
    private Transform expendObjListRoot;
    [SerializeField]
    private ObjUIGrid expendObjGridPrefab;
    [SerializeField]
    private Text ehExpendText;
    [SerializeField]
    private Text levelText;
    public List<DSObject> expendObjList = new List<DSObject>();
    public string expendObjStr;
    public BaseAsset expend;
    void Start() {
        Refresh();
    }
    public void Refresh() {
        currentLevel = dscore.DatabaseMgr.GetCharacterEhLevel(ehType, type);
        // This call receives the label itself, and the lines after it read expend and
        // expendObjStr, so both must be filled before they run.
        dscore.DatabaseMgr.GetCharacterEhExpend(this);
        levelText.text = currentLevel.ToString();
        ehExpendText.text = expend.ToDescription(true);
        SetCostObj();
        CreateExpendGridList();
    }
    public void UpgradeEnhanceLevel() {
        // The level may not pass the account level: at level 10 with account level 10 the upgrade
        // is refused.
        if (currentLevel >= GameController.core.account.level) {
            Dialog.ShowMessagePane("UpgradeEnh", "The enhancement level cannot exceed the player level");
            return;
        }
        // Both the resource cost and the item cost are checked before either is spent; if one
        // falls short, nothing happens and no message is shown.
        if (GameController.core.gameResources.ResEnough(expend) && GameController.core.gameResources.ObjEnough(expendObjList)) {
            GameController.core.gameResources.Expend(expend);
            GameController.core.gameResources.ExpendObj(expendObjList);
            dscore.DatabaseMgr.UpgradeCharacterEhLevel(ehType, type);
            GameController.core.gameResources.InitArmy();
            Refresh();
        }
    }
    void SetCostObj() {
        expendObjList.Clear();
        // Parses "id,num;id,num": "101,2;205,1" gives item 101 ×2 and item 205 ×1; a malformed
        // entry makes int.Parse or the index throw.
        string[] entries = expendObjStr.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < entries.Length; i++) {
            string[] pair = entries[i].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            int id = int.Parse(pair[0]);
            int num = int.Parse(pair[1]);
            DSObject obj = new DSObject(id, num);
            obj._name = GameController.core.gameResources.GetObject(obj.id)._name;
            expendObjList.Add(obj);
        }
    }
    void CreateExpendGridList() {
        ObjUIGrid[] oldGrids = expendObjListRoot.GetComponentsInChildren<ObjUIGrid>();
        for (int i = 0; i < oldGrids.Length; i++) {
            oldGrids[i].Remove();
        }
        for (int i = 0; i < expendObjList.Count; i++) {
            ObjUIGrid obj = Instantiate(expendObjGridPrefab);
            obj.transform.SetParent(expendObjListRoot);
            obj.transform.localScale = Vector3.one;
            obj.Init(expendObjList[i]);
            obj.SetOwnObjNum(dscore.DatabaseMgr.GetObjectNum(obj.target.id));
            obj.onClick += new ClickHandler<ObjUIGrid>(OnObjGridClick);
        }
    }
    void OnObjGridClick(ObjUIGrid obj) {
        Dialog.Instance.LogWarning(obj.target.ToDescribe());
    }
}
