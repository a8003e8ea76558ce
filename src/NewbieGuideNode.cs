/*
 * One step of the newbie guide: Check activates it when the given progress equals its own, and
 * Finish raises onFinished, which UIGameNewbieGuide listens to in order to advance.
 */
using UnityEngine;

public class NewbieGuideNode : MonoBehaviour
{
    public int progress = 0;

    public event m_EventHandler<NewbieGuideNode> onFinished;

    public void Finish()
    {
        if (onFinished != null)
            onFinished(this);
    }



    public void Check(int progress)
    {
        if (this.progress == progress)
            gameObject.SetActive(true);
    }

}
