/*
 * Matchmaking wait panel that shows the seconds elapsed since Show was called; Show must run first
 * to set startTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWaitForMatch : MonoBehaviour
{
    public Text label;
    public Text time;
    private float startTime;

    public void Show(int matchSize)
    {
        startTime = Time.time;
        int number = matchSize / 2;
        label.text = string.Format("Searching...", number);
        GetComponent<BaseUIPanel>().Show();
    }
    public void Hide() {
        GetComponent<BaseUIPanel>().Hide();
    }

    void Update()
    {
        // Formatted with no decimals, so 12.6 seconds displays as 13.
        time.text = (Time.time - startTime).ToString("f0");
        if (!GameController.core.serverConnected) {
        }
    }
}
