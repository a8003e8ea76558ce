/*
 * A cell for one skill: Init fills the icon, the name and the level, and clicks go to onClick.
 * expendRes and expentObj hold the upgrade cost once the caller fills them in.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillGrid : MonoBehaviour
{
    public SkillInfo info;
    public BaseAsset expendRes;
    public DSObject expentObj;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text levelText;

    public event ClickHandler<SkillGrid> onClick;

    public void Init(SkillInfo info)
    {
        this.info = info;
        icon.sprite = SpriteMgr.GetSkillSprite(info.id);
        nameText.text = info._name;
        levelText.text = "Lv." + info.level;
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }

    public void Remove()
    {
        Destroy(gameObject);
    }
}
