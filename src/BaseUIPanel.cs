/*
 * Base for panels: Show and Hide set isShow, switch the GameObject on or off and invoke
 * onPanelShow or onPanelHide; subclasses override them and call base.
 */
using UnityEngine;
using UnityEngine.Events;
public class BaseUIPanel : MonoBehaviour {
    public int panelID;
    [SerializeField]
    public UnityEvent onPanelShow = new UnityEvent();
    [SerializeField]
    public UnityEvent onPanelHide = new UnityEvent();
    [HideInInspector]
    public bool isShow = false;
    public virtual void Show() {
        isShow = true;
        gameObject.SetActive(true);
        onPanelShow.Invoke();
    }
    public virtual void Hide() {
        isShow = false;
        
        gameObject.SetActive(false);
        onPanelHide.Invoke();
    }
    /// <summary>
    /// Toggles by isShow, not by the GameObject's active state, so switching the object elsewhere
    /// leaves the two out of step.
    /// </summary>
    public void ShowOrHide() {
        if (isShow) {
            Hide();
        } else {
            Show();
        }
    }
}
