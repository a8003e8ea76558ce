/*
 * Turns on exactly one of two cameras at start: the enemy camera when the player's flag is ENEMY,
 * the friend camera for any other flag.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    [SerializeField]
    private Camera friend;

    [SerializeField]
    private Camera enemy;

    // Use this for initialization
    private void Start()
    {
        if (GlobalDefine.PLAYER_FLAG == GlobalDefine.Flags.ENEMY)
        {
            enemy.gameObject.SetActive(true);
            friend.gameObject.SetActive(false);
        }
        else
        {
            enemy.gameObject.SetActive(false);
            friend.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
