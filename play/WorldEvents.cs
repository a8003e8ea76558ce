// The events panel (12): UIEventPanel, and one EventUILabel per row of Events (ids 1..3) with its
// opportunities and one UIEventGrid per difficulty (0..4), each with the "Mask" shown while locked.
// Showing the panel reads the labels again from the save.
using System.Collections.Generic;
using UnityEngine;
using static Layout;

public static partial class WorldUI
{
    static partial void LayEvents(UIWorldMgr group)
    {
        BaseUIPanel panel = Panel<BaseUIPanel>(group.transform, "EventPanel", 12);
        UIEventPanel events = panel.gameObject.AddComponent<UIEventPanel>();
        for (int id = 1; id <= 3; id++)
        {
            EventUILabel label = Add<EventUILabel>(panel.transform, "Event" + id, "id", id, "panel", events);
            List<UIEventGrid> grids = new List<UIEventGrid>();
            for (int difficulty = 0; difficulty < 5; difficulty++)
            {
                UIEventGrid grid = Add<UIEventGrid>(label.transform, "Difficulty" + (difficulty + 1), "difficulty", difficulty);
                Text(grid.transform, "Mask", "Locked");
                grids.Add(grid);
            }
            Set(label, "grids", grids, "counterText", Text(label.transform, "Counter"));
            panel.onPanelShow.AddListener(label.Init);
        }
        group.panels.Add(panel);
    }
}
