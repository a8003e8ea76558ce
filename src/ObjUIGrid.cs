/*
 * A cell showing one item object: Init fills the icon, the name and an "x" count, SetOwnObjNum
 * replaces the count with owned over required, and clicks go to onClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjUIGrid : MonoBehaviour
{
    public DSObject target;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text numText;

    public event ClickHandler<ObjUIGrid> onClick;

    public void Init(DSObject obj)
    {
        target = obj;
        icon.sprite = SpriteMgr.GetObjectSprite(obj.id);
        nameText.text = obj._name;
        numText.text = "x" + obj.num;
    }

    public void Init(DSObject obj, Transform root, Vector3 scale)
    {
        // Parent and scale are set before the content is filled.
        transform.SetParent(root);
        transform.localScale = scale;
        Init(obj);
    }

    public void SetOwnObjNum(int num)
    {
        // For 3 owned of 5 required this shows "3/5".
        numText.text = num + "/" + target.num;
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
