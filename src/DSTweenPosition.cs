/*
 * Moves a RectTransform between two local positions: PlayForward jumps to from, PlayReverse to to,
 * and AutoSwitchPlayModel alternates between them by the isForward flag. With autoPlay set it
 * starts at from.
 */
using UnityEngine;

public class DSTweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration;
    public bool autoPlay;
    private bool isForward;
    private RectTransform rt;

    // Use this for initialization
    private void Start()
    {
        rt = GetComponent<RectTransform>();
        if (autoPlay)
        {
            PlayForward();
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void PlayForward()
    {
        // When already within 0.1 of from nothing happens, and isForward is left unchanged too.
        if (Vector3.Distance(rt.localPosition, from) < 0.1f) return;
        rt.localPosition = from;
        isForward = true;
    }

    public void PlayReverse()
    {
        if (Vector3.Distance(rt.localPosition, to) < 0.1f) return;

        rt.localPosition = to;
        isForward = false;
    }

    public void AutoSwitchPlayModel()
    {
        if (isForward)
        {
            PlayReverse();
        }
        else
        {
            PlayForward();
        }
    }
}
