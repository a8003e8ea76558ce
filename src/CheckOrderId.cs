/*
 * Calls Check every time this object becomes enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckOrderId : MonoBehaviour
{
    public Text text;

    private void OnEnable()
    {
        Check();
    }

    public void Check()
    {
    }
}
