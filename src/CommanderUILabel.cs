/*
 * Commander list entry: Init stores the Commander and RefreshUI fills name, level, description,
 * icon and frame. Below level 1 it shows an "Unactivated" label and passes true to both sprite
 * lookups. OnClick raises onClick with itself, and Start finds the UICommanderPanel by tag.
 */
using UnityEngine;
using UnityEngine.UI;
public class CommanderUILabel : MonoBehaviour {
    public UICommanderPanel panel;
    public Transform iconPos;
    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text level;
    [SerializeField]
    private Text des;
    public Image icon;
    public Image grid;
    public Commander target = new Commander();
    public event ClickHandler<CommanderUILabel> onClick;
    void Start() {
        panel = GameObject.FindGameObjectWithTag("CommanderUIPanel").GetComponent<UICommanderPanel>();
    }
    public void Init(Commander commander) {
        target = commander;
        RefreshUI();
    }
    public void RefreshUI() {
        _name.text = target.info._name;
        // Level 0 counts as not activated; level 1 and above reads like "Lv. 3".
        if (target.info.level < 1) {
            level.text = "Unactivated";
        } else {
            level.text = "Lv. " + target.info.level;
        }
        des.text = target.info.des;
        if (target.info.level < 1) {
            icon.sprite = SpriteMgr.GetCommanderSprite(target.info.id, true);
            grid.sprite = SpriteMgr.GetGridSprite(1, true);
        } else {
            icon.sprite = SpriteMgr.GetCommanderSprite(target.info.id, false);
            grid.sprite = SpriteMgr.GetGridSprite(1, false);
        }
    }
    public void OnClick() {
        if (onClick != null) {
            onClick(this);
        }
    }
    public void Remove() {
        Destroy(gameObject);
    }
}
