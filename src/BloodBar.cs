/*
 * Health bar that follows a character on screen. After Init it tracks the character's Point child
 * each frame and tints green for the player's flag, red otherwise. It shrinks its fill as hp drops
 * and destroys itself once the character is gone or dead. It lets all pointer raycasts through.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BloodBar : MonoBehaviour, ICanvasRaycastFilter
{
    [NonSerialized]
    public BaseCharacter source;

    public Image full;
    public float OffsetX = 0f;
    public float OffsetY = 0f;
    private Vector3 target;
    private float maxHp;
    private bool init;
    private float currentHp;
    private int flag;

    [SerializeField]
    private Text levelText;

    // Use this for initialization
    void Start()
    {
        GameObject barRoot = GameObject.FindGameObjectWithTag("BloodBar");
        if (barRoot != null)
        {
            this.transform.SetParent(barRoot.transform);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs until Init has supplied the character.
        if (!init) return;

        if (!source && init || !source.IsAlive())
        {
            Destroy(this.gameObject);
            return;
        }

        if (flag != source.combat_flag)
        {
            flag = source.combat_flag;
            if (flag == GlobalDefine.PLAYER_FLAG)
            {
                full.sprite = SpriteMgr.GetBloodSprite("FullValueGreen");
            }
            else
            {
                full.sprite = SpriteMgr.GetBloodSprite("FullValueRed");
            }
        }
        // The hp read on the first tracked frame becomes the maximum; if that value is 0 it is
        // read again next frame.
        if (maxHp == 0)
        {
            maxHp = source.info.baseAttribute.hp;
            currentHp = maxHp;
        }
        target = source.transform.Find("Point").position;
        var screenPos = WorldToScreenPoint(target);
        transform.position = new Vector3(screenPos.x + OffsetX, screenPos.y + OffsetY, 0);

        // The fill changes only when hp differs from the last seen value: with maxHp 200 and hp
        // falling to 150, fillAmount becomes 0.75.
        if (currentHp == source.info.baseAttribute.hp)
            return;

        var lose = currentHp - source.info.baseAttribute.hp;

        currentHp = source.info.baseAttribute.hp;

        full.fillAmount = currentHp / maxHp;
    }

    private Vector2 WorldToScreenPoint(Vector3 target)
    {
        return Camera.main.WorldToScreenPoint(target);
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // Returning false lets every raycast pass through, so the bar never blocks clicks on what
        // lies beneath it.
        return false;
    }

    public void Init(BaseCharacter character)
    {
        source = character;
        var full = transform.Find("Full").GetComponent<Image>();

        Sprite[] sp = Resources.LoadAll<Sprite>("Sprites/Blood/Tank_ui");

        levelText.text = source.info.level.ToString();

        init = true;
    }
}
