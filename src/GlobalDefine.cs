/// <summary>
/// Static holder for selections shared between scenes (map, commander, event) and for constant
/// database, table and scene names, side flags and limit values.
/// </summary>
public class GlobalDefine {
    /// <summary>
    /// Static fields outlive scene loads, so a value set in one scene can be read in the next.
    /// </summary>
    public static Map.MapInfo SELECTED_MAP;
    public static Commander SELECTED_COMMANDER;
    internal static EventUILabel SELECTED_EVENT;
    public class Databases {
        public const string MAIN_DATA = "MainData";
        public const string PLAYER_DATA = "PlayerData";
    }
    public class Tables {
        public const string CHARACTER = "CharacterInfo";
        public const string COMMANDER = "Commander";
        public const string MAP_CONFIG = "MapConfig";
        public const string ASSET = "Asset";
        public const string PLAYER = "Player";
        public const string OBJECT = "Object";
        public const string BUILDING_COST = "ResBuildingCost";
        public const string CHARACTER_MAKER = "CharacterMaker";
        public const string SKILL = "SkillInfo";
        public const string PURCHASE = "Purchase";
        public const string APP_VERSION = "AppVersion";
        public const string INTRODUCE = "Introduce";
        public const string DETECTION = "Detection";
        public const string DETECTION_COST = "DetectionCost";
    }
    public const int COMMANDER_SKILL_LEVEL_MAX = 20;
    public const int OBJ_STORE_REFRESH_SPAN = 4;

    public class SceneNames {
        public const string WORLD = "World";
    }

    public class Flags {
        public const int FRIEND = 1;
        public const int ENEMY = 2;
    }

    public class DisableLimit {
        public const int EVENT = 6;
        public const int ARENA = 11;
        public const int ARENA_RANK = 30;
        public const int CHARACTER_CREATE = 4;
        public const int CHARACTER_STRENGTHEN = 10;
        public const int REFINERY = 5;

        

        /// <summary>
        /// Difficulties 0–4 have fixed values; any other difficulty returns 0. For example,
        /// difficulty 3 gives 25.
        /// </summary>
        public static int GetEventLimitByDif(int difficulty)
        {
            switch (difficulty)
            {
                case 0:
                    return 0;
                case 1:
                    return 15;
                case 2:
                    return 20;
                case 3:
                    return 25;
                case 4:
                    return 35;
                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// Mutable static that starts as Flags.FRIEND (1).
    /// </summary>
    public static int PLAYER_FLAG = Flags.FRIEND;
}
