// The daily rewards (UIDailyRewardPanel), active in the World UI: a UIDailyRewardGrid a row of the
// reward table, the chosen row's reward and the Take button.
using UnityEngine;
using static Layout;

public static partial class WorldUI
{
    static partial void LayDailyReward(Transform root)
    {
        GameObject go = Go("UIDailyRewardPanel", root, false);
        UIDailyRewardPanel panel = go.AddComponent<UIDailyRewardPanel>();
        UIDailyRewardGrid grid = Add<UIDailyRewardGrid>(Prefabs(go.transform), "UIDailyRewardGrid");
        Set(grid, "rewardText", Text(grid.transform, "Reward"), "stateText", Text(grid.transform, "State"));
        GameObject warning = Text(go.transform, "CanTake", "A reward is waiting").gameObject;
        warning.SetActive(false);
        Set(panel,
            "gridPerfab", grid,
            "listRoot", Go("List", go.transform).transform,
            "describeText", Text(go.transform, "Describe"),
            "takeBtu", Button(go.transform, "Take"),
            "canTakeWaring", warning);
        go.SetActive(true);
    }
}
