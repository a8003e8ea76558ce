/*
 * Two-state switch: Open shows the right toggle object, Close the left. Both raise onValueChanged
 * unless passed false, which lets code set the state quietly. Switch flips value and always raises
 * the event.
 */
using UnityEngine;

public class DSSwitch : MonoBehaviour
{
    [SerializeField]
    public GameObject leftToggle;

    [SerializeField]
    public GameObject rightToggle;

    /// <summary>
    /// True after Open, false after Close; the toggles are never read back.
    /// </summary>
    public bool value = true;

    [SerializeField]
    private UnityEngine.Events.UnityEvent onValueChanged = new UnityEngine.Events.UnityEvent();

    // Use this for initialization
    private void Start()
    {
    }

    public void Open(bool invoke = true)
    {
        value = true;

        rightToggle.SetActive(true);
        leftToggle.SetActive(false);

        if (invoke)
        {
            onValueChanged.Invoke();
        }
    }

    public void Close(bool invoke = true)
    {
        value = false;

        rightToggle.SetActive(false);
        leftToggle.SetActive(true);

        if (invoke)
        {
            onValueChanged.Invoke();
        }
    }

    public void Switch()
    {
        if (value) Close();
        else Open();
    }
}
