/*
 * Selection marker that moves to a target's position when shown and deactivates when hidden.
 */
using UnityEngine;

public class SelectUIGrid : MonoBehaviour
{
    public void Show(Transform target)
    {
        transform.position = target.position;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
