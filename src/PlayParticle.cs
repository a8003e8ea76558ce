using UnityEngine;

public class PlayParticle : MonoBehaviour
{
    public void Play()
    {
    }

    public void Stop()
    {
    }
}
