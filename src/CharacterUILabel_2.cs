/*
 * Unit entry for army setup that shows name, level, count and icon, using imageMat as the icon
 * material when the level is below 1; its buttons move the unit into or out of the commander's
 * army.
 */
using UnityEngine;
using UnityEngine.UI;
public class CharacterUILabel_2 : MonoBehaviour {
    public Image icon;
    public Material imageMat;
    public Button button;
    [SerializeField]
    private Text infoText;
    [SerializeField]
    private Text numText;
    public CharacterItem target;
    public void Init(CharacterItem item) {
        target = item;
        infoText.text = item.info._name + "\nLv. " + item.info.level;
        numText.text = item.info.num.ToString();
        icon.sprite = SpriteMgr.GetCharacterSprite(item.info.id, false);
        if (target.info.level < 1) {
            icon.material = imageMat;
        } else {
            icon.material = null;
        }
    }
    public void ToBattle() {
        // Relies on panels[1] of the UIPanelManager being the UIArmySettingPanel, since the as
        // cast yields null for any other type. An army that already holds 8 entries takes no more.
        var p = GameObject.FindGameObjectWithTag("UIPanelManager").GetComponent<UIPanelGroup>().panels[1] as UIArmySettingPanel;
        if (p.currentCommander.army.Count >= 8) {
            Debug.Log("上阵位置已满！");
            return;
        }
        p.SetCharacterBattle(target);
    }
    public void ToRest() {
        var p = GameObject.FindGameObjectWithTag("UIPanelManager").GetComponent<UIPanelGroup>().panels[1] as UIArmySettingPanel;
        p.SetCharacterRest(target);
    }
    public void OnDelete() {
        Destroy(gameObject);
    }
}
