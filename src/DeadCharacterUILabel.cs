/*
 * Shows the name, count and icon of a SimpleCharacterInfo; Init must run before target is read,
 * and Remove destroys the entry.
 */
using UnityEngine;
using UnityEngine.UI;
public class DeadCharacterUILabel : MonoBehaviour {
    public SimpleCharacterInfo target;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text numText;
    [SerializeField]
    private Image icon;
    public void Init(SimpleCharacterInfo sc) {
        target = sc;
        nameText.text = sc.info._name;
        numText.text = sc.info.num.ToString();
        icon.sprite = SpriteMgr.GetCharacterSprite(sc.info.id,false);
    }
    internal void Remove() {
        Destroy(gameObject);
    }
}
