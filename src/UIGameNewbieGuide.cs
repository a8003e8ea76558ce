/*
 * Drives the newbie guide through a list of nodes keyed by step number. Progress and IsDone are
 * static, so all instances share them, and loading and saving go through DatabaseMgr. Start loads
 * the state, subscribes to each node's onFinished and can show the matching node. Finishing a node
 * advances Progress, saves, and shows the next node, while Finish and Skip jump Progress to
 * maxNodeNum.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIGameNewbieGuide : MonoBehaviour
{

    [SerializeField] private GameObject panel;
    [SerializeField] private bool checkOnStart = false;
    [SerializeField] private bool checkOnInit = false;
    public int maxNodeNum = 13;
    public List<NewbieGuideNode> nodeList = new List<NewbieGuideNode>();

    public static int Progress
    {
        get;
        set;
    }

    private static bool isDone = false;
    public static bool IsDone
    {
        get
        {
            return isDone;
        }
        set
        {
            isDone = value;
        }
    }

    #region Unity相关函数
    // Use this for initialization
    void Start()
    {
        CheckOnInit();
        dscore.DatabaseMgr.GetNewbieGuideInfo(this);
        for (int i = 0; i < nodeList.Count; ++i)
        {
            nodeList[i].onFinished += node_onFinished;
        }

        if (checkOnStart)
        Check();

    }
    #endregion

    public void Check()
    {
        Debug.Log("game_newbie_check");
        // Finds the node whose step equals Progress; if none matches, such as after the last step,
        // nothing is shown.
        NewbieGuideNode node = nodeList.Find(n => n.progress == Progress);
        if (node)
        {
            panel.gameObject.SetActive(true);
            node.gameObject.SetActive(true);
        }
    }

    private void node_onFinished(NewbieGuideNode t)
    {
        Debug.Log("guide：" + t.progress + " step finished");

        Progress = t.progress + 1;
        dscore.DatabaseMgr.SaveNewbieInfo(this);
        t.gameObject.SetActive(false);
        // Reaching maxNodeNum marks the guide done and hides the panel; the Check that follows
        // shows only a node whose step equals maxNodeNum.
        if (Progress == maxNodeNum)
            Finish();
        Check();
    }

    /// <summary>
    /// With checkOnInit set, this resets the guide when the stored state is not done, then destroys
    /// the component. Destroy takes effect at the end of the frame, so the rest of Start still
    /// runs.
    /// </summary>
    private void CheckOnInit()
    {
        if (!checkOnInit)
            return;

        dscore.DatabaseMgr.GetNewbieGuideInfo(this);
        if (IsDone == false)
            Reset();

        Destroy(this);
    }

    public void Skip()
    {
        // Only the confirm callback finishes the guide; cancelling passes null and does nothing.
        Dialog.ShowConfirmCancelPane("Skip Guide", "are you sure you want to skip the novice guide?",
            () =>    
            {
                Finish();
            }, null, 
            "OK",
            "Cancel");
    }

    public void Finish()
    {

        Progress = maxNodeNum;
        IsDone = true;
        panel.gameObject.SetActive(false);
        dscore.DatabaseMgr.SaveNewbieInfo(this);
    }

    private void Reset()
    {
        Progress = 0;
        IsDone = false;
        dscore.DatabaseMgr.SaveNewbieInfo(this);
    }
}
