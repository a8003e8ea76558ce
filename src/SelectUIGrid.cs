using UnityEngine;

public class SelectUIGrid : MonoBehaviour
{
    public Transform target;

    public void Show(Transform target)
    {
        this.target = target;
        transform.position = target.position;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        target = null;
        gameObject.SetActive(false);
    }
}
