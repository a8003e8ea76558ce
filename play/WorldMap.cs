// The World's province panels: the build panel (1, UIBuildPanel with one MapUILabel per occupied
// province, each with its mines as a ResMineUI) and the map panel (9, UIMapPanel with the selected
// province and its attack button).
using UnityEngine;
using UnityEngine.UI;
using static Layout;

public static partial class WorldUI
{
    /// <summary>
    /// Lays out panel 1: a single MapUILabel is built under Prefabs and handed to the UIBuildPanel
    /// as labelPrefab, together with the List root it is given. Field names reach Set as strings,
    /// so they must match the components' fields exactly.
    /// </summary>
    static void LayBuild(UIWorldMgr group)
    {
        UIBuildPanel panel = Panel<UIBuildPanel>(group.transform, "BuildPanel", 1);
        MapUILabel label = Go("MapUILabel", Prefabs(panel.transform)).AddComponent<MapUILabel>();
        Transform t = label.transform;
        ResMineUI mines = Go("Mines", t, false).AddComponent<ResMineUI>();
        // Mine1 to Mine3 become the ResMineUI's points, so a province shows up to three mine
        // markers.
        mines.points = new[] { Text(mines.transform, "Mine1", "mine").gameObject, Text(mines.transform, "Mine2", "mine").gameObject, Text(mines.transform, "Mine3", "mine").gameObject };
        Set(label,
            "nameText", Text(t, "Name"),
            "resTypeText", Text(t, "Resource"),
            "outputLevelText", Text(t, "OutputLevel"),
            "outputValueText", Text(t, "Output"),
            "buildIcon", new[] { Image(t, "Building1"), Image(t, "Building2"), Image(t, "Building3") },
            "levelText", Text(t, "State"));
        // The Build button is only placed; no listener is wired to it here.
        Button(t, "Build");
        Set(panel, "labelPrefab", label, "listRoot", Go("List", panel.transform).transform);
        group.panels.Add(panel);
    }

    /// <summary>
    /// Lays out panel 9. attackButton is passed as the button's GameObject, not the Button
    /// component, so the panel's field must be of type GameObject.
    /// </summary>
    static void LayMap(UIWorldMgr group)
    {
        UIMapPanel panel = Panel<UIMapPanel>(group.transform, "MapPanel", 9);
        Transform t = panel.transform;
        Set(panel,
            "nameText", Text(t, "Name"),
            "plotText", Text(t, "Plot"),
            "resText", Text(t, "Resource"),
            "buildingText", Text(t, "Buildings"),
            "stateText", Text(t, "State"),
            "dropText", Text(t, "Drops"),
            "attackButton", Button(t, "Attack").gameObject);
        group.panels.Add(panel);
    }
}
