/*
 * Item detail panel: target must be set before Show, which activates the panel and then copies the
 * grid's item name, its description and the sprite of its "Props" child Image.
 */
using UnityEngine;
using UnityEngine.UI;
public class ObjInfoUI : BaseUIPanel {
    [HideInInspector]
    public ObjUIGrid target;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text discribeText;
    [SerializeField]
    private Image objImage;
    public override void Show() {
        base.Show();
        nameText.text = target.target._name;
        discribeText.text = target.target.describe;
        objImage.sprite = target.transform.Find("Props").GetComponent<Image>().sprite;
    }
}
