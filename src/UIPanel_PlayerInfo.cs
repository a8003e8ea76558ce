/*
 * Player profile panel that shows id, nickname, level, experience, PVP rank and victory count. It
 * also mirrors the music and sound settings in two switches and handles renaming and adding
 * friends. Start caches the account and fills the PVP fields. Refresh redraws the name, level,
 * experience bar and switch states, and ChangeName calls it again after a rename.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_PlayerInfo : MonoBehaviour
{
    [SerializeField]
    DSSwitch bGMSwitch;
    [SerializeField]
    DSSwitch audioEffectSwitch;
    [SerializeField]
    InputField nameInput;
    [SerializeField]
    InputField idInput;
    [SerializeField]
    Text[] nameText;
    [SerializeField]
    Text idText;
    [SerializeField]
    Text levelText;
    [SerializeField]
    Text rankText;
    [SerializeField]
    Text battleCounterText;
    [SerializeField]
    Image expBar;
    [SerializeField]
    BaseUIPanel changeNamePanel;


    dscore.Account account;
    // Start is called before the first frame update
    void Start()
    {
        account = GameController.core.account;
        idText.text = account.userId;
        PVPInfo pvpInfo = GameController.core.gameResources.PVPInfo;
        rankText.text = DSTranslation.GetRankName(pvpInfo.level);
        battleCounterText.text = pvpInfo.victroy + string.Empty;
        Refresh();
    }

    public void ChangeBGMSwitch() {
        // The switch callbacks copy each switch value into GameSetting; Refresh copies the
        // settings back into the switches.
        GameSetting.Instance.BGMSwitch = bGMSwitch.value;
    }

    public void ChangeAudioEffect() {
        GameSetting.Instance.AudioEffectSwitch = audioEffectSwitch.value;
    }

    public void ChangeName() {
        string newName = nameInput.text;
        if(!DSTranslation.NameRule(newName))
        {
            return;
        }
        // A rename costs 100 gold. Nothing is spent when the name fails NameRule or when the
        // player cannot afford the cost, because both checks come before Expend.
        if (!GameController.core.gameResources.ResEnough(new BaseAsset() {gold=100 }))
        {
            return;
        }
        GameController.core.gameResources.Expend(new BaseAsset() { gold = 100 });
        account.nickName = newName;
        nameInput.text = string.Empty;
        changeNamePanel.Hide();
        Refresh();
    }

    ////Add friend
    public void AddFriend() {
        string id = idInput.text;
        // Accepted ids are 32 to 36 characters long. The id is also stored as the friend's name,
        // and the new row number is the current friend count plus one.
        if (id.Length<32) {
            Dialog.ShowMessagePane("Too short", "The length of the ID seems too short");
            return;
        }
        if (id.Length > 36)
        {
            Dialog.ShowMessagePane("Too long", "The length of the ID seems to be too long");
            return;
        }
        dscore.DatabaseMgr.AddFriend(dscore.DatabaseMgr.GetTableCount("PlayerData", "Friends") + 1, id, id);
    }

    public void Refresh()
    {
        if (account == null)
        {
            account = GameController.core.account;
        }
        for (int i = 0; i < nameText.Length; i++)
        {
            nameText[i].text = account.nickName;
        }

    
        // Fills the bar by the ratio of exp to expMax, so 250 of 1000 fills a quarter of it.
        expBar.fillAmount = (float)account.exp / account.expMax;
        levelText.text = account.level.ToString();

        if (GameSetting.Instance.BGMSwitch)
        {
            bGMSwitch.Open(false);
        }
        else {
            bGMSwitch.Close(false);
        }

        if (GameSetting.Instance.AudioEffectSwitch) {
            audioEffectSwitch.Open(false);
        }
        else {
            audioEffectSwitch.Close(false);
        }

    }

    public void ExitGame()
    {
        Singleton<GameController>.instance.ExitGame();
    }


}
