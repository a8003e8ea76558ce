/*
 * One daily event entry. Its fields are filled from DatabaseMgr and its count is reset once per
 * day. Its grids start a challenge through the event panel. Check pays the money bonus once count
 * is used up.
 */
using dscore;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventUILabel : MonoBehaviour
{
    public int id;
    public string _name;
    public string describe;
    public int baseEventMapID;
    public int count;
    public int maxCount;
    public bool done;
    public int scene;
    public int bonus;
    [NonSerialized]
    public int difficulty;
    public System.DateTime lastRefreshTime;

    [SerializeField]
    private List<UIEventGrid> grids;

    [SerializeField]
    private UIEventPanel panel;

    [SerializeField]
    private Text counterText;

    // Use this for initialization
    private void Start()
    {
        Init();
    }

    public void Init()
    {
        DatabaseMgr.GetEventLabel(this);
        Refresh();
    }

    public void Refresh()
    {
        // A reset needs both a new calendar day since lastRefreshTime and the hour being 3 or
        // later: last refreshed yesterday, nothing changes at 02:30 but a check at 03:00 resets.
        if (System.DateTime.Now.Date != this.lastRefreshTime.Date)
        {
            if (System.DateTime.Now.Hour >= 3)
            {
                ResetEventCount();
            }
        }
        counterText.text = "Opportunities:" + count;
        CreateGridList();
    }

    public void Check()
    {
        DatabaseMgr.GetEventLabel(this);
        // done keeps the bonus from being paid twice; the fields are reloaded just before, so
        // count is the stored value.
        if (count <= 0 && !done)
        {
            DatabaseMgr.AddBaseAsset(new BaseAsset()
            {
                money = bonus
            });
            done = true;
            DatabaseMgr.SaveEvent(this, false);
            Debug.Log("finished，" + this._name);
        }
    }

    private void CreateGridList()
    {
        for (int i = 0; i < grids.Count; i++)
        {
            // Removing before adding keeps exactly one handler per grid however often Refresh
            // runs.
            grids[i].onClick -= grid_onClick;
            grids[i].onClick += grid_onClick;
        }
    }

    private void grid_onClick(UIEventGrid obj)
    {
        panel.currentEvent = obj;
        this.difficulty = obj.difficulty;
        panel.currentLabel = this;
        panel.ChallengeEvent();
    }

    private void ResetEventCount()
    {
        this.count = this.maxCount;
        this.lastRefreshTime = System.DateTime.Now;
        this.done = false;
        DatabaseMgr.SaveEvent(this, true);
    }
}
