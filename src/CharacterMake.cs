/*
 * Runs a production queue of characters: AddMakeItem appends an entry of id, count and time, and
 * Update finishes at most one unit per frame from the head entry. Each finished unit is added to
 * the stored character count and the queue is saved. Start hands the component to the database
 * loader.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterMake : MonoBehaviour
{
    public class MakeItem
    {
        public int id;
        public int num;
        public int time;

        public MakeItem(int id, int num, int time)
        {
            this.id = id;
            this.num = num;
            this.time = time;
        }
    }

    public int globalID;
    public bool activate;
    public int activateCost;
    public long lastFinishTime;
    private List<MakeItem> makeItemList = new List<MakeItem>();

    void Start()
    {
        dscore.DatabaseMgr.LoadCharacterMaker(this);
    }

    void Update()
    {
        // A unit is due once dscore time is the head entry's time past lastFinishTime; for example
        // lastFinishTime 100 and time 30 finish one unit at 130.
        if (makeItemList.Count == 0 || dscore.Time.time - lastFinishTime < makeItemList[0].time)
            return;

        MakeItem item = makeItemList[0];
        // Advancing by the entry's time rather than jumping to now lets a backlog finish one unit
        // per frame until it has caught up.
        lastFinishTime += item.time;
        item.num--;
        if (item.num == 0)
        {
            makeItemList.Remove(item);
        }
        CharacterItem character = GameController.core.gameResources.GetCharacterItem(item.id);
        character.info.num = dscore.DatabaseMgr.GetCharacterNum(item.id) + 1;
        dscore.DatabaseMgr.SetCharacterNum(item.id, character.info.num);
        dscore.DatabaseMgr.SaveCharacterMaker(this, true);
    }

    public void AddMakeItem(CharacterItem item, int num)
    {
        if (makeItemList.Count == 0)
        {
            // The clock starts only when the queue was empty; otherwise the new entry waits behind
            // the current ones.
            lastFinishTime = dscore.Time.time;
        }
        makeItemList.Add(new MakeItem(item.info.id, num, item.makeTime));
        // The second argument is true only when this add started a fresh queue.
        dscore.DatabaseMgr.SaveCharacterMaker(this, makeItemList.Count == 1);
    }

    public List<MakeItem> GetMakeItemList()
    {
        return makeItemList;
    }
}
