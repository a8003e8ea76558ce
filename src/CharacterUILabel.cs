/*
 * Shows a unit's name, level, intro and icon in a list entry and passes clicks to onClick
 * subscribers with itself as sender; Remove destroys the entry.
 */
using UnityEngine;
using UnityEngine.UI;
public class CharacterUILabel : MonoBehaviour {
    public Text _name;
    public Text level;
    public Text des;
    public Image icon;
    public CharacterItem citem;
    public event ClickHandler<CharacterUILabel> onClick;
    public void Init(CharacterItem item) {
        _name.text = item.info._name;
        level.text = "Lv." + item.info.level;
        des.text = item.info.intro;
        citem = item;
        icon.sprite = SpriteMgr.GetCharacterSprite(item.info.id,false);
    }
    public void OnClick() {
        if(onClick != null) {
            onClick(this);
        }
    }
    public void Remove() {
        Destroy(gameObject);
    }
}
