/*
 * Challenge prompt reachable through a static Instance. A request sets the battle state to
 * Waiting, shows the panel and starts an 11 second countdown. Accept hides it. Repulse, also
 * called when the countdown runs out, hides it and returns the state to Idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightRequestPanel : MonoBehaviour
{
    public UnityEngine.UI.Text msgText;

    private static FightRequestPanel instance;

    public static FightRequestPanel Instance
    {
        get { return FightRequestPanel.instance; }
    }

    public BaseUIPanel panel;

    private string requesterId;
    private string requesterName;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    private void Start()
    {
    }

    private float timer = 0f;

    // Update is called once per frame
    private void Update()
    {
        // The prompt text is rebuilt each frame with the rounded seconds left, 10.6 showing as 11.
        if (this.timer > 0)
        {
            timer -= Time.deltaTime;
            msgText.text = requesterName + "向你发起了一场挑战，是否接受？(" + timer.ToString("f0") + "秒)";
            if (timer <= 0)
            {
                this.Repulse();
            }
        }
    }

    private void Instance_onFightRequestEvent(string userId)
    {
        BattleManager.state = BattleManagerState.Waiting;
        panel.Show();
        timer = 11f;
    }

    public void Accept()
    {
        Debug.Log("AcceptBattle");
        panel.Hide();
        // Zeroing the timer stops the countdown, so Repulse is not called afterwards.
        timer = 0;
    }

    public void Repulse()
    {
        Debug.Log("Repulse");
        if (BattleManager.state != BattleManagerState.Waiting)
        {
            return;
        }
        BattleManager.state = BattleManagerState.Idle;

        panel.Hide();
        timer = 0;
    }
}
