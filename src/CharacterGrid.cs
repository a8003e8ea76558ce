/*
 * A list cell for one character item: Init stores the item and Refresh fills the icon, the name
 * and the "Lv." level text, and a click is passed to onClick subscribers with the cell itself as
 * sender.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterGrid : MonoBehaviour
{
    public CharacterItem target;
    public Image icon;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text levelText;

    public event ClickHandler<CharacterGrid> onClick;

    public void Init(CharacterItem item)
    {
        target = item;
        Refresh();
    }

    public void Refresh()
    {
        // The sprite lookup gets true as its second argument when the character's level is below
        // 1.
        icon.sprite = SpriteMgr.GetCharacterSprite(target.info.id, target.info.level < 1);
        nameText.text = target.info._name;
        levelText.text = "Lv." + target.info.level;
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }
}
