/*
 * Plain data for one character: the constructor sets base info, intro and make time, while type
 * and cost are filled in later and the cost object list starts empty.
 */
using System.Collections.Generic;

public class CharacterItem
{
    public BaseInfo info;
    public CharacterType type;
    public string intro;
    public BaseAsset expendRes;
    public List<DSObject> expendObjList = new List<DSObject>();
    public int makeTime;

    public CharacterItem(BaseInfo info, string intro, int makeTime)
    {
        this.info = info;
        this.intro = intro;
        this.makeTime = makeTime;
    }
}
