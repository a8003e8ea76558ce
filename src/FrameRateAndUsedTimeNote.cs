using UnityEngine;
using UnityEngine.UI;

public class FrameRateAndUsedTimeNote : MonoBehaviour {
    /// <summary>
    /// 帧率显示框
    /// </summary>
    public Text frame;
    /// <summary>
    /// 时间显示框
    /// </summary>
    public Text time;
    /// <summary>
    /// 剩余可造人数
    /// </summary>
    public Text surplusPeople;
    /// <summary>
    /// 已用时间缓存
    /// </summary>
    private float usedTime;

    private BattleAssetManager bam;

    // Use this for initialization
    private void Start() {
        bam = BattleAssetManager.Instance;
    }

    // Update is called once per frame
    private void Update() {

        frame.text = "FPS:" + Mathf.Floor((1.0f / Time.deltaTime));

        usedTime += Time.deltaTime;
        float seconds = Mathf.Floor(usedTime);

        time.text = string.Format(seconds.ToString());
        surplusPeople.text = bam.info.maxPeople.ToString();

    }

}
