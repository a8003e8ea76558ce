/*
 * Draws a scaled sprite that shows a character's attack range, tinted red for any side other than
 * the player's, and resizes it whenever the character's attack distance changes.
 */
using UnityEngine;

public class SkillRangeEffect : MonoBehaviour
{
    public BaseCharacter source;
    private SpriteRenderer sr;
    private float currentDistance;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        if (source.combat_flag!=GlobalDefine.PLAYER_FLAG) {
            sr.color = Color.red;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (source == null || !source.IsAlive()) {
            return;
        }
        if (currentDistance != source.info.attackDistance)
        {
            currentDistance = source.info.attackDistance;
            // The scale is two less than the distance, so an attack distance of 10 gives a scale
            // of 8.
            SetRangeSize(currentDistance - 2);
        }

    }

    void SetRangeSize(float radius)
    {
        transform.localScale = new Vector3(radius, radius, 1);
    }

}
