/*
 * Highlights one battle icon at a time. Awake stores the most recently awoken instance in the
 * static field. Show tints every icon with color, then turns the chosen one white.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleIndicator : MonoBehaviour {

    public static BattleIndicator instance;
    public Image[] icons;
    public Color color;

    private void Awake()
    {
        instance = this;
    }

    public void Show(int index)
    {
        foreach (var item in icons)
        {
            item.color = color;
        }
        // An index outside icons throws IndexOutOfRangeException after the tinting is already
        // done.
        icons[index].color = Color.white;
    }

}
