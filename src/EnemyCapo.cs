/*
 * Spawns the opposing side's units on a timed schedule that is read from a database table chosen
 * by the selected map. Start first builds a levelled army, then loads the schedule, and Update
 * advances a timer until the current entry's time is reached. Spawning stops once the schedule
 * runs out or a station-death event sets battleOver.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyCapo : MonoBehaviour
{
    public static EnemyCapo instance;

    public string oderId;

    protected float timer;
    protected float currentTime;
    protected int currentOrder;

    private bool battleOver = false;

    protected List<CharacterOrderline> orderList = new List<CharacterOrderline>();
    public List<BaseInfo> army = new List<BaseInfo>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        CreateArmy();
        GetCharacterQueue();
        // currentOrder starts at 0, so this reads the first entry and throws if the table returned
        // no rows.
        currentTime = orderList[currentOrder].time;
        dscore.EventModule.registerOut("onStationDie", this, "onStationDie");
    }

    void Update()
    {
        Spawn();
    }

    void OnDestroy()
    {
        dscore.EventModule.deregisterOut(this);
    }

    public virtual void Spawn()
    {
        if (currentOrder >= orderList.Count || battleOver)
            return;

        timer += Time.deltaTime;
        // The timer is not reset here, so entry times are cumulative: times 2 and 5 spawn at
        // seconds 2 and 5.
        if (timer >= currentTime)
        {
            SpawnCharacter();
        }
    }

    public void SpawnCharacter()
    {
        BaseCharacterUnit unit = null;
        // The unit is spawned on the side opposite the player's flag.
        if(GlobalDefine.PLAYER_FLAG == GlobalDefine.Flags.FRIEND)
        {
            unit = Singleton<BattleManager>.instance.SpawnEnemy(orderList[currentOrder].id);
        } else
        {
            unit = Singleton<BattleManager>.instance.SpawnFriend(orderList[currentOrder].id);
        }

        unit.Init(GetCharacter(unit.info.id));
        // The clamp keeps the last spawn from reading past the end; the guard in Spawn then stops
        // at Count.
        currentTime = orderList[Mathf.Min(currentOrder + 1, orderList.Count - 1)].time;
        currentOrder++;
    }

    public void GetCharacterQueue()
    {
        oderId = GlobalDefine.SELECTED_MAP.orderline;
        dscore.DatabaseMgr.open("MainData");
        List<Dictionary<string, object>> result = dscore.DatabaseMgr.queryFullTable("orderline" + oderId);
        dscore.DatabaseMgr.close();

        for (int i = 0; i < result.Count; i++)
        {
            Dictionary<string, object> data = result[i];

            CharacterOrderline line = new CharacterOrderline();
            line.id = int.Parse(data["Id"].ToString());
            line.time = float.Parse(data["Tim"].ToString());

            orderList.Add(line);
        }
    }

    public BaseInfo GetCharacter(int id)
    {
        for (int i = 0; i < army.Count; i++)
        {
            if (army[i].id == id)
            {
                return army[i];
            }
        }
        // Falls back to the first entry when no id matches, and throws if the army is empty.
        return army[0];
    }

    public void CreateArmy()
    {
        int lv = GlobalDefine.SELECTED_MAP.commanderLevel;
        for (int i = 0; i < GameController.core.gameResources.army.Count; i++)
        {
            BaseInfo sourceInfo = GameController.core.gameResources.army[i].info;
            BaseInfo info = new BaseInfo(sourceInfo);
            // Every level field takes the map's commander level before init.
            info.level = lv;
            info.attEnLv = lv;
            info.defEnLv = lv;
            info.hpEnLv = lv;
            info.init();

            army.Add(info);
        }
    }


    public void onStationDie(BaseCharacter character)
    {
        // The character argument is ignored, so any station death ends spawning.
        battleOver = true;
    }

    public class CharacterOrderline
    {
        public int id;
        public float time;
    }
}
