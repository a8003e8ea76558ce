/*
 * Lets an effect hide itself by deactivating its GameObject.
 */
using UnityEngine;

public class FireEffect : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
