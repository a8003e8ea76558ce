/*
 * Starts and stops an effect by activating or deactivating its GameObject.
 */
using UnityEngine;

public class PlayParticle : MonoBehaviour
{
    public void Play()
    {
        gameObject.SetActive(true);
    }

    public void Stop()
    {
        gameObject.SetActive(false);
    }
}
