using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyRewardGrid : MonoBehaviour
{
    public int index;
    public bool isGet;
    public bool canTake;
    public DateTime takeTime;
    public BaseAsset reward;

    [SerializeField]
    private Text rewardText;

    [SerializeField]
    private Text stateText;

    public event ClickHandler<UIDailyRewardGrid> onClick;

    public void Init(int index, Dictionary<string, object> data)
    {
        this.index = index;
        isGet = data["state"].Equals("1");
        DateTime.TryParse((string)data["day"], out takeTime);
        reward = new BaseAsset((int)data["oil"], (int)data["iron"], (int)data["rare"], (int)data["money"], (int)data["gold"]);
        rewardText.text = ToDescribe();
        Refresh();
    }

    public void Refresh()
    {
        stateText.text = isGet ? "Taken" : canTake ? "Take" : string.Empty;
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }

    public string ToDescribe()
    {
        return "Day " + index + " " + reward.ToDescription(true);
    }

    public void Take()
    {
        dscore.DatabaseMgr.AddBaseAsset(reward);
        isGet = true;
        canTake = false;
        Refresh();
    }
}
