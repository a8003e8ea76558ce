/*
 * Static lookup tables that turn numeric codes from data rows into game enums, scene names and
 * display strings. Map.MapInfo.Init relies on GetOutputType and GetMapState. It also validates
 * player names, showing a warning dialog for the first rule that fails.
 */
using UnityEngine;

public class DSTranslation {
    /// <summary>
    /// 获取兵种
    /// </summary>
    /// <param name="id">兵种id</param>
    public static CharacterType GetCharacterType(int id) {
        // Plain cast with no range check, so any int yields a CharacterType value, defined or not.
        return (CharacterType)id;
    }

    /// <summary>
    /// 获取资源类型
    /// </summary>
    /// <param name="typeCode">资源类型</param>
    public static ResType GetOutputType(int typeCode) {
        // Codes outside 0–4 fall through to the default and return ResType.None.
        ResType type = ResType.None;

        switch (typeCode) {
            case 0:
                type = ResType.None;
                break;
            case 1:
                type = ResType.Oil;
                break;
            case 2:
                type = ResType.Iron;
                break;
            case 3:
                type = ResType.Rare;
                break;
            case 4:
                type = ResType.Money;
                break;
            default:
                break;
        }

        return type;
    }

    /// <summary>
    /// 获取地图状态
    /// </summary>
    /// <param name="code">地图状态</param>
    public static MapState GetMapState(int code) {
        // Only code 1 means occupied; every other code, 0 included, gives CannotOccupy.
        MapState state = MapState.CannotOccupy;

        if (code == 1)
            state = MapState.HasBeenOccupy;

        return state;
    }

    public static string GetSceneName(int id) {
        // Ids 1–9 pick a named scene. Any other id, like id 4, gives "Rock001".
        string name = "Rock001";
        switch (id) {
            case 1:
                name = "Common001";
                break;
            case 2:
                name = "Common002";
                break;
            case 3:
                name = "Common003";
                break;
            case 4:
                name = "Rock001";
                break;
            case 5:
                name = "Rock002";
                break;
            case 6:
                name = "Rock003";
                break;
            case 7:
                name = "Winter001";
                break;
            case 8:
                name = "Winter002";
                break;
            case 9:
                name = "Winter003";
                break;
            default:
                name = "Rock001";
                break;
        }
        return name;
    }

    public static string GetEventSceneName(int id) {
        // For example, id 3 gives "Event3".
        return "Event" + id;
    }

    internal static bool GetSkillIsActive(SkillType skillType) {
        // Only Attack and Control count as active; every other type, listed or not, returns false.
        bool isActive = false;
        switch (skillType) {
            case SkillType.Buff:
                isActive = false;
                break;
            case SkillType.Debuff:
                isActive = false;
                break;
            case SkillType.Attack:
                isActive = true;
                break;
            case SkillType.Control:
                isActive = true;
                break;
            case SkillType.BaseStation:
                isActive = false;
                break;
            case SkillType.Res:
                isActive = false;
                break;
            default:
                break;
        }
        return isActive;
    }

    internal static int GetObjectIdBySkillType(SkillType skillType) {
        // Each listed skill type maps to a fixed object id; unlisted types return 0.
        int id = 0;
        switch (skillType) {
            case SkillType.Buff:
                id = 117;
                break;
            case SkillType.Debuff:
                id = 118;
                break;
            case SkillType.Attack:
                id = 119;
                break;
            case SkillType.Control:
                id = 120;
                break;
            case SkillType.BaseStation:
                id = 121;
                break;
            case SkillType.Res:
                id = 122;
                break;
            default:
                break;
        }
        return id;
    }

    /// <summary>
    /// 获取资源名称
    /// </summary>
    /// <param name="resKind">资源种类</param>
    internal static string GetResName(ResType resKind) {
        string name = string.Empty;
        switch (resKind) {
            case ResType.None:
                // ResType.None shares the "Money" label with ResType.Money, and unlisted values
                // return an empty string.
                name = "Money";
                break;
            case ResType.Iron:
                name = "Iron";
                break;
            case ResType.Rare:
                name = "Kr";
                break;
            case ResType.Oil:
                name = "Oil";
                break;
            case ResType.Money:
                name = "Money";
                break;
            default:
                break;
        }
        return name;
    }

    /// <summary>
    /// 段位数字编号转化为字符串
    /// </summary>
    /// <param name="p">段位编号</param>
    internal static string GetRankName(int p) {
        // Ranks come in bands of four: below 4 (negatives included) is Bronze, 4–7 Silver, 8–11
        // Gold, 12–15 Platinum, 16–19 Diamond, and 20 or more King. For example, 9 gives "Gold".
        string r = "Bronze";
        if (p>=4&&p<8) {
            r="Silver";
        }else if (p>=8&&p<12) {
            r = "Gold";
        }else if (p>=12&&p<16) {
            r = "Platinum";
        }else if (p>=16&&p<20) {
            r = "Diamond";
        }else if (p>=20) {
            r = "King";
        }
        return r;
    }

    internal static bool NameRule(string _name) {
        bool r = true;
        // Checks run in order and stop at the first failure, so only one warning shows. The first
        // check reads GameController.core, so core must exist. For example, "a" fails the length
        // check, while "ab" passes if it differs from the current nickname.
        if (_name==null||_name.Equals(string.Empty)||_name==GameController.core.account.nickName) {
            Dialog.Instance.LogWarning("Please enter a valid name");
            r= false;
        }else if (_name.IndexOf(" ")>=0) {
            Dialog.Instance.LogWarning("Names cannot contain Spaces");
            r = false;
        }else if (_name.Length<2) {
            Dialog.Instance.LogWarning("The input character is too short");
            r = false;
        }else if (_name.Length>10) {
            Dialog.Instance.LogWarning("Cannot exceed 10 characters");
            r = false;
        }
        return r;
    }
}
