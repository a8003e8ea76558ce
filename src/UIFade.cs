using UnityEngine;

public class UIFade : MonoBehaviour
{
    public void StartFade(bool hide)
    {
        gameObject.SetActive(!hide);
    }

    public void StartFade_Auto()
    {
        StartFade(gameObject.activeSelf);
    }
}
