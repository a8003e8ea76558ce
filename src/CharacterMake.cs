using System.Collections.Generic;

public class CharacterMake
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

    public List<MakeItem> GetMakeItemList()
    {
        return makeItemList;
    }
}
