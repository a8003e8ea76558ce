using UnityEngine;

public class UIArenaUnlockTips : MonoBehaviour
{
    [SerializeField]
    private GameObject disableMask;

    const string ARENA_KEY = "arena_rank";
    // Start is called before the first frame update
    void Start()
    {
        if (GameController.core.account.level < GlobalDefine.DisableLimit.ARENA_RANK)
        {
            disableMask.SetActive(true);
        }
        else {
        }
    }
}
