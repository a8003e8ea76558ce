/*
 * A store panel that hides itself on Start and stays hidden until shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StorePane : BaseUIPanel
{

    void Start()
    {
        Hide();
    }
}
