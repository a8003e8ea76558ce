/*
 * Builds the list of newbie or daily reward entries from the PlayerData database, lets the player
 * pick an entry, and claims the single entry that is currently takeable. Start chooses the table
 * and loads its rows. A coroutine then creates one grid per row, one per frame, and marks the
 * first eligible grid as takeable. Clicking a grid makes it currentGrid and refreshes the
 * description and the Take button; Take claims it and writes its status back to the database.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using dscore;
using System;

public class UIDailyRewardPanel : MonoBehaviour
{
    [HideInInspector]
    public UIDailyRewardGrid currentGrid;
    [SerializeField]
    UIDailyRewardGrid gridPerfab;
    [SerializeField]
    Transform listRoot;
    [SerializeField]
    Text describeText;
    [SerializeField]
    private Button takeBtu;
    [SerializeField]
    private GameObject canTakeWaring;

    private List<Dictionary<string, object>> dailyList;

    List<UIDailyRewardGrid> grids = new List<UIDailyRewardGrid>();

    string table = "NewbieAward";
    bool canTakeOne = true;


    // Start is called before the first frame update
    void Start()
    {
        // Falls back to the DailyAward table when CheckNewbieBonus reports false for the newbie
        // table. The chosen table is reused later when status is saved.
        if (!DatabaseMgr.CheckNewbieBonus(table))
        {
            table = "DailyAward";
        }


        DatabaseMgr.open("PlayerData");
        dailyList = DatabaseMgr.queryFullTable(table);
        DatabaseMgr.close();

        StartCoroutine(CreateDailyList());
    }

   IEnumerator CreateDailyList()
    {
        // Grid indices start at 1, so row i-1 becomes grid i.
        for (int i = 1; i <= dailyList.Count; i++)
        {
            Dictionary<string, object> daily = dailyList[i - 1];

            UIDailyRewardGrid grid = Instantiate(gridPerfab, listRoot);
            grid.Init(i, daily);
            grid.onClick += grid_onClick;
            grids.Add(grid);
            
            //1.If you have not fetched the most recent reward and received it that day
            //2.You can receive it once a day
            if (canTakeOne && CheckForTake(grid))
            {
                grid.canTake = true;
                grid.Refresh();
                grid.OnClick();
                canTakeOne = false;
                canTakeWaring.SetActive(true);
            }
            yield return new WaitForEndOfFrame();
        }

    }

    bool CheckForTake(UIDailyRewardGrid grid)
    {
        if (grid.isGet) return false;

        // grids is zero-based while indices start at 1, so grids[index-2] is the previous entry:
        // grid 3 checks grid 2. A grid is blocked when the previous entry was taken today or was
        // never taken. Grid 1 has no predecessor and is takeable whenever it has not been taken
        // yet.
        if (grid.index >= 2)
        {
            if (grids[grid.index - 2].takeTime.Date == DateTime.Now.Date || grids[grid.index - 2].takeTime == DateTime.MinValue)
            {
                return false;
            }
        }


        return true;
    }


    void grid_onClick(UIDailyRewardGrid obj)
    {
        currentGrid = obj;
        Refresh();
    }
    public void Take()
    {
        if(currentGrid!=null && currentGrid.canTake)
        {
            currentGrid.Take();
            SetDailyBonusStatus(currentGrid.index);
            canTakeWaring.SetActive(false);
        }
    }


    void Refresh()
    {
        if (currentGrid == null)
        {
            return;
        }

        describeText.text = currentGrid.ToDescribe();

        if (!currentGrid.canTake)
        {
            takeBtu.interactable = false;
        }
        else {
            takeBtu.interactable = true;
        }
    }

    private void SetDailyBonusStatus(int index)
    {
        DatabaseMgr.SetDailyBonusStatus(index, true, true, table);
        //Restore database state
        if (table.Equals("DailyAward")&& index>=dailyList.Count)
        {
            for (int i = 1; i <= dailyList.Count; i++)
            {
                DatabaseMgr.SetDailyBonusStatus(i,false,false,table);
            }
        }
    }



}
