/*
 * Blinks the nearest Text on this object or its parents by moving its alpha from 1 to 0 and back,
 * 0.02 per frame, so one cycle takes about 100 frames whatever the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadingMessage : MonoBehaviour
{
    private float blinkProgress = 0.0f;
    private Text blinkingText;
    private float blinkDurationSecs = 1.0f;
    private float blinkStep = 0.02f;

    // Use this for initialization
    private void Start()
    {
        blinkingText = GetComponentInParent<Text>();
    }

    // Update is called once per frame
    private void Update()
    {

        // The step reverses only after progress leaves 0 to 1, e.g. at 1.02; Color.Lerp clamps
        // that to 1.
        if (blinkProgress > 1.0f || blinkProgress < 0.0f)
        {
            blinkStep *= -1.0f;
        }
        blinkProgress += blinkStep;

        blinkingText.color = Color.Lerp(new Color(255f, 255f, 255f, 1f), new Color(255f, 255f, 255f, 0f), blinkProgress);
    }
}
