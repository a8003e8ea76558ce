/*
 * The icon list part of the dialog: Show writes one "name number" line per IconObj and activates
 * the pane, and Hide deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogIconListPane : MonoBehaviour
{
    public class IconObj
    {
        public Sprite sprite;
        public string num;
        public string _name;

        public IconObj(Sprite sprite, string num, string _name)
        {
            this.sprite = sprite;
            this.num = num;
            this._name = _name;
        }
    }

    [SerializeField]
    private Text listText;

    public void Show(List<IconObj> icons)
    {
        List<string> lines = new List<string>();
        foreach (IconObj icon in icons)
        {
            lines.Add(icon._name + " " + icon.num);
        }
        // An empty list gives empty text but still shows the pane.
        listText.text = string.Join("\n", lines.ToArray());
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
