/*
 * Static sprite lookups over lists filled in the inspector. Each lookup builds a name from a
 * prefix, an id and an optional "_grey" suffix and returns the first sprite with that exact name.
 * If none matches, it falls back to the list's first element, so each list needs at least one
 * sprite. Combat-result sprites are the exception: they are fetched by index with no fallback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <para>此类容纳所有的图片</para>
/// <para>所有图片都以列表的形式存放，所以尽量保证图片的名称不能重复</para>
/// </summary>
public class SpriteMgr : Singleton<SpriteMgr> {
    [SerializeField] private List<Sprite> commanderSprites;
    [SerializeField] private List<Sprite> characterSprites;
    [SerializeField] private List<Sprite> objSprites;
    [SerializeField] private List<Sprite> skillSprites;
    [SerializeField] private List<Sprite> gridSprites;
    [SerializeField] private List<Sprite> resSprites;
    [SerializeField] private List<Sprite> bloodSprites;
    [SerializeField] private List<Sprite> combatResultSprites;
    public static Sprite GetCommanderSprite(int id, bool isGrey = false) {
        string name = id.ToString();
        if (isGrey) {
            name = id + "_grey";
        }
        // The prefix is added after the suffix, so id 7 grey looks for "Commander7_grey".
        Sprite sprite = instance.commanderSprites.Find((Sprite s) => { return s.name.Equals("Commander" + name); });
        if (sprite == null) {
            sprite = instance.commanderSprites[0];
        }
        return sprite;
    }

    public static Sprite GetCharacterSprite(int id,bool grey) {
        string name = "Character" + id;
        if (grey) {
            name += "_grey";
        }
        Sprite sprite = instance.characterSprites.Find((Sprite s) => { return s.name.Equals(name); });
        if (sprite == null) {
            // With no match, element 0 is returned; an empty list throws instead.
            sprite = instance.characterSprites[0];
        }
        return sprite;
    }

    internal static Sprite GetObjectSprite(int id) {
        Sprite sprite = instance.objSprites.Find((Sprite s) => { return s.name.Equals("Object" + id); });
        if (sprite == null) {
            sprite = instance.objSprites[0];
        }
        return sprite;
    }

    internal static Sprite GetSkillSprite(int id) {
        Sprite sprite = instance.skillSprites.Find((Sprite s) => { return s.name.Equals("Skill" + id); });
        if (sprite == null) {
            sprite = instance.skillSprites[0];
        }
        return sprite;
    }

    internal static Sprite GetGridSprite(int id, bool isGrey=false) {
        string name = id.ToString();
        if (isGrey) {
            name = id + "_grey";
        }
        Sprite sprite = instance.gridSprites.Find((Sprite s) => { return s.name.Equals("Grid" + name); });
        if (sprite == null) {
            sprite = instance.gridSprites[0];
        }
        return sprite;
    }

    internal static Sprite GetResSprite(int id) {
        // Resource sprites are matched on the bare id, with no prefix.
        Sprite sprite = instance.resSprites.Find((Sprite s) => { return s.name.Equals(id.ToString()); });
        if (sprite == null) {
            sprite = instance.resSprites[0];
        }
        return sprite;
    }

    public static Sprite GetBloodSprite(string name) {
        // The name is matched as given, with no prefix or suffix.
        Sprite sprite = instance.bloodSprites.Find((Sprite s) => { return s.name.Equals(name); });
        if (sprite == null) {
            sprite = instance.bloodSprites[0];
        }
        return sprite;
    }

    public static Sprite GetCombatResultSprite(int id) {
        // Direct index with no fallback, so an id outside the list throws.
        return instance.combatResultSprites[id];
    }
}
