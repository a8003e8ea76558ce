/*
 * Build panel for occupied provinces: each Show rebuilds one label per occupied map, and a label's
 * create request adds a mine if the province has fewer than 3 and resources suffice.
 */
using UnityEngine;

public class UIBuildPanel : BaseUIPanel
{
    [SerializeField]
    private MapUILabel labelPrefab;
    [SerializeField]
    private Transform listRoot;

    public override void Show()
    {
        base.Show();
        // Old labels are removed first, so repeated Show calls do not stack entries.
        foreach (MapUILabel old in listRoot.GetComponentsInChildren<MapUILabel>())
        {
            old.Remove();
        }
        foreach (Map map in FindObjectOfType<WorldMapMgr>().maps)
        {
            if (map.info.mapState == MapState.HasBeenOccupy)
            {
                MapUILabel label = Instantiate(labelPrefab, listRoot);
                label.OnCreateBuilding += OnCreateBuilding;
                label.Init(map);
                label.GetComponentInChildren<ResMineUI>(true).Show(map.info.building);
            }
        }
    }

    void OnCreateBuilding(MapUILabel label)
    {
        if (label.target.info.building >= 3)
        {
            Dialog.ShowMessagePane("Build", "At most 3 mines in a province");
            return;
        }
        // When resources are short, the request returns without a message.
        if (!GameController.core.gameResources.ResEnough(label.currentCost))
        {
            return;
        }
        // The cost is taken before the map creates its building, and then the mine indicator is
        // redrawn with the new count.
        dscore.DatabaseMgr.ExpendBaseAsset(label.currentCost);
        label.target.OnCreate();
        label.GetComponentInChildren<ResMineUI>(true).Show(label.target.info.building);
    }
}
