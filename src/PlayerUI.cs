/*
 * Player header with a static instance. Start fills in the name, level, resource totals and growth
 * figures from GameController.core. After that the totals refresh once a second, and the name and
 * level refresh on each dscore onPlayerLevelChanged event.
 */
using dscore;
using UnityEngine;
using UnityEngine.UI;

public class PlayerUI : MonoBehaviour
{
    public static PlayerUI instance;

    [SerializeField]
    private AssetLabel label;

    [SerializeField]
    private AssetLabel growLabel;

    [SerializeField]
    private Text nameText;

    [SerializeField]
    private Text levelText;

    [System.Serializable]
    public class AssetLabel
    {
        /// <summary>
        /// One row of five resource texts, used both for the totals and for the growth figures.
        /// </summary>
        public Text oil, money, rare, iron, gold;
    }

    private void Awake()
    {
        instance = this;
        // Registered in Awake, before Start runs, and removed in OnDestroy.
        EventModule.registerOut("onPlayerLevelChanged", this, "onPlayerLevelChanged");
    }

    private void OnDestroy()
    {
        EventModule.deregisterOut(this);
    }

    // Use this for initialization
    private void Start()
    {
        RefreshBaseDes();
        RefreshGrowDes();
        RefreshPlayerInfo();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void TestNotif()
    {
        NotificationPluginHelper.RegisterNotification(string.Empty, "速度来玩！！！", System.DateTime.Now.AddSeconds(5), false);
    }

    private void onPlayerLevelChanged(Account account)
    {
        RefreshPlayerInfo();
    }

    public void RefreshPlayerInfo()
    {
        nameText.text = GameController.core.account.nickName;
        levelText.text = GameController.core.account.level.ToString();
    }

    public void RefreshBaseDes()
    {
        BaseAsset ba = GameController.core.gameResources.baseAsset;

        label.oil.text = ba.oil + string.Empty;
        label.money.text = ba.money + string.Empty;
        label.rare.text = ba.rare + string.Empty;
        label.iron.text = ba.iron + string.Empty;
        label.gold.text = ba.gold + string.Empty;

        // Each call schedules another one a second later, so the totals follow the resources; a
        // call from elsewhere starts a second chain alongside.
        Invoke("RefreshBaseDes", 1.0f);
    }

    public void RefreshGrowDes()
    {
        BaseAsset grow = GameController.core.gameResources.growAsset;

        growLabel.oil.text = grow.oil + string.Empty;
        growLabel.money.text = grow.money + string.Empty;
        growLabel.rare.text = grow.rare + string.Empty;
        growLabel.iron.text = grow.iron + string.Empty;
        growLabel.gold.text = grow.gold + string.Empty;
    }
}
