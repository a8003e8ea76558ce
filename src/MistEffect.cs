/*
 * Tints its sprite a translucent dark grey when the mist belongs to the player's side, and leaves
 * it as it is otherwise.
 */
using UnityEngine;

public class MistEffect : MonoBehaviour
{
    public BaseCharacter mist;

    private SpriteRenderer sr;

    // Use this for initialization
    private void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        if (mist.combat_flag == GlobalDefine.PLAYER_FLAG)
        {
            sr.color = new Color(0.1f, 0.1f, 0.1f, 0.4f);
        }
    }
}
