/*
 * Shows or hides the button bar by firing the panel events, toggling bg2 and setting isShow,
 * without calling the base Show or Hide.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonPanel : BaseUIPanel
{
    public GameObject bg1;
    public GameObject bg2;
    public override void Show()
    {
        onPanelShow.Invoke();
        bg2.SetActive(true);
        isShow = true;
    }

    public override void Hide()
    {
        onPanelHide.Invoke();
        bg2.SetActive(false);
        isShow = false;
    }
}
