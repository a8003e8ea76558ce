/*
 * Friend entry and the record behind it. FriendInfo.OnSync parses a synced
 * "level:star:total:victory" string into its PVPInfo and raises onSyncEvent. The label subscribes
 * to that event in Init; on each sync it marks the friend online, stamps the time and redraws.
 * When sync is set, a coroutine marks the friend offline once no sync has come for over 20
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class FriendUILabel : MonoBehaviour {
    public Image statusIcon;
    public Sprite[] statusSprite;
    public Text nameText;
    public Text levelText;
    public Text playerLevelText;
    public Text winRateText;
    public FriendInfo info;
    [SerializeField]
    private GameObject deleteBut;
    [HideInInspector]
    public bool online;
    public bool sync = false;
    float lastSyncTime;
    string shownName;
    public event m_EventHandler<FriendUILabel> onDelete;
    public void Init(FriendInfo info, Transform root) {
        transform.SetParent(root);
        transform.localScale = Vector3.one;
        this.info = info;
        info.onSyncEvent += new m_EventHandler<FriendInfo>(info_onSyncEvent);
        Refresh();
    }
    private void info_onSyncEvent(FriendInfo t) {
        lastSyncTime = Time.time;
        online = true;
        Refresh();
    }
    public void Refresh() {
        nameText.text = info.name;
        // shownName is null on the first Refresh, so only a later name change from a sync is
        // written to the database.
        if (shownName != null && !shownName.Equals(info.name)) {
            dscore.DatabaseMgr.ChangeFriendName(info.id, info.name);
        }
        shownName = info.name;
        levelText.text = DSTranslation.GetRankName(info.info.level);
        playerLevelText.text = info.level;
        // With no matches played, the win text keeps its old value; otherwise it shows the victory
        // count.
        if (info.info.total != 0) {
            winRateText.text = "Victory：" + info.info.victroy;
        }
        if (online) {
            statusIcon.sprite = statusSprite[0];
        } else {
            statusIcon.sprite = statusSprite[1];
        }
    }
    public void OnDelete() {
        if (onDelete != null) {
            onDelete.Invoke(this);
        }
    }
    public void Delete() {
        Destroy(gameObject);
    }
    public void Chat() {

    }
    public void Fight() {

    }
    void OnEnable() {
        StartCoroutine(CheckState());
    }
    /// <summary>
    /// sync is read once per enable. The check runs every 30 seconds, so a friend who stops syncing
    /// shows offline up to about 30 seconds after the 20-second limit passes.
    /// </summary>
    IEnumerator CheckState() {
        if (!sync) {
            yield break;
        }
        yield return new WaitForSeconds(0.5f);
        while (true) {
            yield return new WaitForSeconds(30);
            if (Time.time - lastSyncTime > 20) {
                online = false;
                Refresh();
            }
        }
    }
    public void OnDelButShow() {
        deleteBut.SetActive(true);
    }
    public void OnDelButHide() {
        deleteBut.SetActive(false);
    }
}
public class FriendInfo {
    public int index;
    public string id;
    public string name;
    public string level;
    public PVPInfo info;
    public FriendInfo(int index, string id, string name) {
        this.index = index;
        this.id = id;
        this.name = name;
        info = new PVPInfo();
    }
    public event m_EventHandler<FriendInfo> onSyncEvent;
    internal void OnSync(string name, string level, string data) {
        this.name = name;
        this.level = level;
        // For example, "5:2:10:7" sets level 5, 2 stars, 10 matches and 7 victories; fewer than
        // four parts, or non-numbers, throw before onSyncEvent is raised.
        string[] parts = data.Split(':');
        info.level = int.Parse(parts[0]);
        info.star = int.Parse(parts[1]);
        info.total = int.Parse(parts[2]);
        info.victroy = int.Parse(parts[3]);
        if (onSyncEvent != null) {
            onSyncEvent(this);
        }
    }
}
