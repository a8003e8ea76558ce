/*
 * Friends list: Awake reads the friends from the save; Start sizes the list root from the height
 * saved in Awake, then builds one FriendUILabel per FriendInfo, one per frame. A label's delete
 * request stores it as Current and opens a confirmation panel, and DeleteFriend removes that
 * friend from the save, destroys the label and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class FriendsUIPanel : MonoBehaviour {
    public FriendUILabel labelPrefab;
    public Transform friendsListRoot;
    public List<FriendInfo> friends;
    [SerializeField]
    private BaseUIPanel panel;
    private FriendUILabel current;
    [SerializeField]
    private UnityEngine.UI.Text contentText;
    private float defaultSize;
    public FriendUILabel Current {
        get {
            return current;
        }
    }
    void Awake() {
        friends = dscore.DatabaseMgr.GetFriendList();
        defaultSize = friendsListRoot.GetComponent<RectTransform>().sizeDelta.y;
    }
    void Start() {
        StartCoroutine(CreateFrientList());
    }
    IEnumerator CreateFrientList() {
        RectTransform rt = friendsListRoot as RectTransform;
        // Sized for friends.Count + 1 rows before any label exists.
        rt.SetSizeForGridLayout(RectTransform.Edge.Top, 80, friends.Count + 1, defaultSize, 2);
        for (int i = 0; i < friends.Count; i++) {
            FriendUILabel label = Instantiate(labelPrefab);
            label.Init(friends[i], friendsListRoot);
            label.onDelete += new m_EventHandler<FriendUILabel>(label_onDelete);
            yield return new WaitForEndOfFrame();
        }
    }
    private void label_onDelete(FriendUILabel t) {
        current = t;
        contentText.text = "Are you sure you want to delete " + t.info.name + " ？";
        panel.Show();
    }
    public void DeleteFriend() {
        if (Current != null) {
            // The friends list keeps its FriendInfo.
            dscore.DatabaseMgr.DeleteFriend(Current.info.id);
            Current.Delete();
        }
        panel.Hide();
    }
}
