using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDailyRewardGrid : MonoBehaviour
{
    public int index;
    public bool isGet;
    public bool canTake;
    public DateTime takeTime;

    public event ClickHandler<UIDailyRewardGrid> onClick;

    public void Init(int index, Dictionary<string, object> data)
    {
        this.index = index;
    }

    public void Refresh()
    {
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
        return string.Empty;
    }

    public void Take()
    {
    }
}
