/*
 * Battle command bar for the selected commander. Awake runs Init, which takes
 * GlobalDefine.SELECTED_COMMANDER, copies its population and oil limits into the
 * BattleAssetManager before bam.init(), and fills name, level and portrait; Awake then sets both
 * station HPs from commander levels. Start fills the unit slots from the army, and the ById
 * methods release the unit or skill whose grid matches an id.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommanderPanel : MonoBehaviour {

    public Commander commander;
    public BattleAssetManager bam;
    public Text _name, level;
    public Image comImage;
    [SerializeField]
    public SkillReleaseGrid[] skillGrids;
    [SerializeField]
    public SpawnFriendUI[] characterUIItems;

    void Awake() {
        // Must come first, because the standalone branch reads commander, which Init assigns.
        Init();
        BattleManager manager = FindObjectOfType<BattleManager>();
        // Standalone play uses the own commander's level and the selected map's commander level;
        // otherwise players 1 and 2 of the match room supply both levels.
        if (BattleManager.state == BattleManagerState.Standalone) {
            manager.friendStation.SetStationHp(commander.info.level);
            manager.enemyStation.SetStationHp(GlobalDefine.SELECTED_MAP.commanderLevel);
        } else {
            int level = MatchRoom.Instance.GetPlayer(GlobalDefine.Flags.FRIEND).commanderinfo.level;
            manager.friendStation.SetStationHp(level);
            level = MatchRoom.Instance.GetPlayer(GlobalDefine.Flags.ENEMY).commanderinfo.level;
            manager.enemyStation.SetStationHp(level);
        }
    }

    public void Init() {
        commander = GlobalDefine.SELECTED_COMMANDER;
        commander.info.Init();
        bam.info.maxPeople = commander.info.carriedPopulation;
        bam.info.peopleLimit = commander.info.maxPopulation;
        bam.info.maxOil = commander.info.maxOil;
        bam.init();
        _name.text = commander.info._name;
        level.text = "Lv" + commander.info.level;
        comImage.sprite = SpriteMgr.GetCommanderSprite(commander.info.id,false);

    }

    public void Start() {
        InitArmy();
    }

    public void InitSkill(SkillItem item,int index) {
        skillGrids[index].Init(item);
    }

    public void InitArmy() {
        for (int i = 0; i < characterUIItems.Length; i++) {
            var bt = characterUIItems[i].GetComponent<DGButton>();
            // With 3 units and 8 slots, slots 0–2 get their unit ids, while slots 3–7 get id 0 and
            // a disabled button.
            if (i < commander.army.Count) {
                characterUIItems[i].Init(commander.army[i].info.id);
                bt.interactable = true;
            } else {
                characterUIItems[i].Init(0);
                bt.interactable = false;
            }
        }
    }

    public void ClickCharacterMenuById(int characterId) {
        for (int i = 0; i < characterUIItems.Length; i++) {
            SpawnFriendUI ui = characterUIItems[i];
            // Every slot with a matching id is released, not only the first.
            if (ui.id == characterId) {
                ui.Release();
                ui.ShowDiscribeToInformationPanel();
            }
        }
    }

    public void ReleaseSkillById(int id) {
        for (int i = 0; i < skillGrids.Length; i++) {
            SkillReleaseGrid sk = skillGrids[i];
            if (sk.item.info.id == id) {
                sk.Release();
                sk.ShowDisOnInformation();
            }
        }
    }

}
