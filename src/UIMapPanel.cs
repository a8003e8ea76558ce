using UnityEngine;
using UnityEngine.UI;

public class UIMapPanel : BaseUIPanel
{
    [SerializeField]
    private Text nameText, plotText, resText, buildingText, stateText, dropText;
    [SerializeField]
    private GameObject attackButton;
    private Map.MapInfo info;

    public override void Show()
    {
        base.Show();
        info = FindObjectOfType<WorldMapMgr>().current.info;
        nameText.text = info._name;
        plotText.text = info.plot;
        resText.text = DSTranslation.GetResName(info.outputType) + " Lv" + info.outputLevel;
        buildingText.text = "Buildings: " + info.building;
        stateText.text = info.mapState == MapState.HasBeenOccupy ? "Occupied" : info.mapState == MapState.CanOccupy ? "Can be occupied" : "Cannot be occupied";
        string drops = "Drops:";
        foreach (DSObject obj in info.dropObjList)
        {
            drops += " " + obj._name + " x" + obj.num;
        }
        dropText.text = drops;
        attackButton.SetActive(info.mapState == MapState.CanOccupy);
    }

    public void Attack()
    {
        if (info.mapState != MapState.CanOccupy || !BattleManager.IsReady)
        {
            return;
        }
        GlobalDefine.SELECTED_MAP = info;
        BattleManager.state = BattleManagerState.Standalone;
        GlobalDefine.PLAYER_FLAG = GlobalDefine.Flags.FRIEND;
        Hide();
        Singleton<SceneLoader>.instance.Load(DSTranslation.GetSceneName(info.scene));
    }
}
