/*
 * One selectable event entry. Init loads its map info from the PlayerData database and fixes its
 * order line. Start hides the lock mask once the player's level reaches the limit for its
 * difficulty. OnClick either raises onClick or reports the unlock level.
 */
using UnityEngine;

public class UIEventGrid : MonoBehaviour
{
    public int eventID;
    public string eventDescribe;
    public int difficulty;
    private GameObject disableMask;

    /// <summary>
    /// 列表项获取点击事件
    /// </summary>
    public event ClickHandler<UIEventGrid> onClick;

    [System.NonSerialized]
    public Map.MapInfo info = new Map.MapInfo();

    public void Start()
    {
        if (GameController.core.account.level >= GlobalDefine.DisableLimit.GetEventLimitByDif(difficulty))
        {
            disableMask = transform.Find("Mask").gameObject;
            disableMask.SetActive(false);
        }
    }

    public void Init(int eventID,int scene,string describe) {
        this.eventID = eventID;
        dscore.DatabaseMgr.open("PlayerData");
        // The map info is keyed by eventID plus difficulty.
        info.Init(eventID+difficulty);
        dscore.DatabaseMgr.close();
        // An order line with one value is kept as is. Otherwise the first two values are the
        // bounds of a random pick; Random.Range with ints excludes its upper bound, so end+1 makes
        // it inclusive and "3,5" yields 3, 4 or 5.
        string[] infos = info.orderline.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (infos.Length == 1)
        {
            info.orderline = infos[0];
        }
        else
        {
            int start = int.Parse(infos[0]);
            int end = int.Parse(infos[1]);
            int num = UnityEngine.Random.Range(start, end + 1);
            info.orderline = num.ToString();
        }
    }

    public void OnClick() {
        if (GameController.core.account.level >= GlobalDefine.DisableLimit.GetEventLimitByDif(difficulty))
        {
            if (onClick != null) onClick(this);
        }
        else {
            Dialog.ShowMessagePane("Event", "Unlock at level " + GlobalDefine.DisableLimit.GetEventLimitByDif(difficulty));
        }
    }


    /// <summary>
    /// 移除自身
    /// </summary>
    public void Remove()
    {
        GameObject.Destroy(gameObject);
    }

}
