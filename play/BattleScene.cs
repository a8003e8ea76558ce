// The battle scenes: a province's battle (the names of DSTranslation.GetSceneName) and the event
// scenes "Event1".."Event3", all from one layout: the camera, both stations, the spawn points and
// roots, BattleManager with its unit prefabs, the command bar (CommanderPanel with its slots and
// skill grids), the battle's oil and population, the skill pool, the enemy's waves and the result.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Layout;

/// <summary>
/// Each entry point builds a battle root through Lay, adds its own parts and activates the root
/// last. LayProvince uses the plain types. LayEvent swaps in the survival variants for Event1 and
/// adds a settlement component.
/// </summary>
public static class BattleScene
{
    public static void LayProvince(string name)
    {
        // Province battles take EnemyCapo for the waves, a BaseStation as the enemy station and
        // the plain CombatResult, and add nothing else before activation.
        Lay(name, typeof(EnemyCapo), typeof(BaseStation), typeof(CombatResult)).SetActive(true);
    }

    public static void LayEvent(string name)
    {
        // Only "Event1" counts as survival. It gets Event1EnemyCapo, an InvincibleStation as the
        // enemy station and Event1CombatResult. Event2 and Event3 take the province types and
        // differ only in their settlement.
        bool survival = name == "Event1";
        GameObject root = Lay(name, survival ? typeof(Event1EnemyCapo) : typeof(EnemyCapo),
            survival ? typeof(InvincibleStation) : typeof(BaseStation), survival ? typeof(Event1CombatResult) : typeof(CombatResult));
        // Any name other than Event1 or Event2 falls through to Event3Settlement, so an unexpected
        // name still gets a battle with that settlement.
        Type settlement = survival ? typeof(Event1Settlement) : name == "Event2" ? typeof(Event2Settlement) : typeof(Event3Settlement);
        // The settlement sits on its own child of the still inactive root, so it is in place
        // before the root comes alive.
        Component s = Go("Settlement", root.transform).AddComponent(settlement);
        // Only Event1Settlement gets fields here (countText and bonusText). The Event2 and Event3
        // settlements are added with no fields set.
        if (s is Event1Settlement)
        {
            Set(s, "countText", Text(s.transform, "Count"), "bonusText", Text(s.transform, "Bonus"));
        }
        root.SetActive(true);
    }

    // The battle under an inactive root: what differs is the enemy's waves (none for a network
    // battle), the enemy station and the result; the caller adds its own parts, then activates it.
    public static GameObject Lay(string name, Type capo, Type enemyStation, Type result)
    {
        // The root is created inactive (third argument false), so nothing beneath it is active in
        // the hierarchy until the caller calls SetActive(true).
        GameObject root = Go(name, null, false);
        Transform t = root.transform;
        // Prefabs is an inactive child. The templates placed under it (blood bar, bullets, units,
        // player, skills, result labels) stay inactive in the hierarchy.
        Transform prefabs = Prefabs(t);

        // Tags are set on the camera and on the three roots; changing a tag string changes how
        // these objects can be looked up by tag.
        Add<Camera>(t, "Main Camera").gameObject.tag = "MainCamera";
        Go("BloodBar", t).tag = "BloodBar";
        Go("FriendRoot", t).tag = "FriendRoot";
        Go("EnemyRoot", t).tag = "EnemyRoot";
        // There is one blood bar template: both stations and all eight units get a reference to
        // this same BloodBar.
        GameObject bar = Go("BloodBarPrefab", prefabs);
        Image full = Image(bar.transform, "Full");
        // full and levelText are set by name through Layout.Set, so a field that does not exist on
        // BloodBar throws ArgumentException while the scene is being laid out.
        Set(bar.AddComponent<BloodBar>(), "full", full, "levelText", Text(bar.transform, "Level"));

        BattleManager manager = Go("BattleManager", t).AddComponent<BattleManager>();
        manager.tag = "BattleManager";
        manager.gameObject.AddComponent<BattleRecord>();
        // The friendly station always uses BaseStation at x = 40. The enemy station's type comes
        // from the caller, and it sits mirrored at x = -40.
        manager.friendStation = Station(t, typeof(BaseStation), "MyStation", 40, bar);
        manager.enemyStation = Station(t, enemyStation, "EnemyStation", -40, bar);
        // The spawn points sit 5 units inside each station: friends at x = 35 and enemies at x =
        // -35.
        SpawnPoints(manager.transform, "FriendPos", 35);
        SpawnPoints(manager.transform, "EnemyPos", -35);
        BaseBullet bullet = Go("Bullet", prefabs).AddComponent<BaseBullet>();
        // The sniper bullet's speed of 60 is twice the ordinary bullet's 30.
        Set(bullet, "speed", 30f);
        SniperBullet sniper = Go("SniperBullet", prefabs).AddComponent<SniperBullet>();
        Set(sniper, "speed", 60f);
        // Both arrays are read in parallel at index id - 1 and must stay 8 long to match the loop.
        // Entries 1 and 5 share BaseCharacterUnit and differ only in their animation (soldier
        // against jeep).
        Type[] classes = { typeof(BaseCharacterUnit), typeof(Firebat), typeof(Medic), typeof(Ghost), typeof(BaseCharacterUnit), typeof(TankAgent), typeof(BigFoot), typeof(Gunship) };
        Type[] anims = { typeof(SoldierAnim), typeof(SoldierAnim), typeof(SoldierAnim), typeof(SoldierAnim), typeof(JeepAnim), typeof(TankAnim), typeof(MachineAnim), typeof(MachineAnim) };
        // Each id from 1 to 8 is cast to CharacterType. The Ghost class sits at index 3 (id 4),
        // while the sniper bullet goes to whichever id equals CharacterType.Ghost, so the two must
        // stay in step if the order changes.
        for (int id = 1; id <= 8; id++)
        {
            // Units are added in id order, so characters[i] holds the unit with id i + 1.
            manager.characters.Add(Unit(prefabs, id, classes[id - 1], anims[id - 1], (CharacterType)id == CharacterType.Ghost ? sniper : bullet, bar));
        }

        BattleAssetManager assetManager = Go("BattleAssetManager", t).AddComponent<BattleAssetManager>();
        assetManager.tag = "BattleAssetManager";
        assetManager.info = new BattleAssetInfo();
        // Add sets assetManager before returning; the tag and the two text fields are set after
        // it.
        BattleAssetUI assets = Add<BattleAssetUI>(t, "BattleAssetUI", "assetManager", assetManager);
        assets.tag = "CombatResources";
        Set(assets, "oilNumText", Text(assets.transform, "Oil"), "peopleNumText", Text(assets.transform, "People"));

        // The private field "bam" receives the same asset manager that the BattleAssetUI uses.
        CommanderPanel commander = Add<CommanderPanel>(t, "CommanderPanel", "bam", assetManager);
        commander.tag = "Commander";
        Transform ct = commander.transform;
        commander._name = Text(ct, "Name");
        commander.level = Text(ct, "Level");
        commander.comImage = Image(ct, "Portrait");
        // Four skill grids are named Skill1 to Skill4. The eight slots below, Slot1 to Slot8,
        // match the eight unit prefabs.
        commander.skillGrids = new SkillReleaseGrid[4];
        for (int i = 0; i < commander.skillGrids.Length; i++)
        {
            commander.skillGrids[i] = Go("Skill" + (i + 1), ct).AddComponent<SkillReleaseGrid>();
        }
        commander.characterUIItems = new SpawnFriendUI[8];
        for (int i = 0; i < commander.characterUIItems.Length; i++)
        {
            // Every slot shares the one BattleAssetUI as its combatResources.
            commander.characterUIItems[i] = Slot(Go("Slot" + (i + 1), ct).transform, assets);
        }

        // playerPrefab is a BattlePlayer that lives under the inactive Prefabs.
        SkillPool pool = Add<SkillPool>(t, "SkillPool", "playerPrefab", Go("BattlePlayer", prefabs).AddComponent<BattlePlayer>());
        // Skill ids are the 1-based positions in this array: DamageBuff_Skill gets id 1 and
        // CommanderPeopleLimitBuff_Skill id 10, so reordering the array changes the ids.
        Type[] skills = { typeof(DamageBuff_Skill), typeof(DefenceBuff_Skill), typeof(HPBuff_Skill), typeof(SpeedBuff_Skill), typeof(AttackSpeedBuff_Skill),
            typeof(AttackDistanceBuff_Skill), typeof(StationHPBuff_Skill), typeof(CommanderOilLimitBuff_Skill), typeof(CommanderOilAddStepBuff_Skill), typeof(CommanderPeopleLimitBuff_Skill) };
        pool.skills = new System.Collections.Generic.List<SkillItem>();
        for (int id = 1; id <= skills.Length; id++)
        {
            // Each skill's object is named after its type, for example "HPBuff_Skill". The cast
            // requires every listed type to derive from SkillItem.
            SkillItem skill = (SkillItem)Go(skills[id - 1].Name, prefabs).AddComponent(skills[id - 1]);
            skill.info = new SkillInfo { id = id };
            pool.skills.Add(skill);
        }

        BattleIndicator indicator = Add<BattleIndicator>(t, "BattleIndicator");
        indicator.icons = new[] { Image(indicator.transform, "Pos1"), Image(indicator.transform, "Pos2"), Image(indicator.transform, "Pos3") };
        LayInformationBar(t);
        // Add creates the UIGameConsole object first, which is why t.Find can then locate it to
        // hold its Text child.
        Add<UIGameConsole>(t, "UIGameConsole").text = Text(t.Find("UIGameConsole"), "Text");
        Add<BattleHUDText>(t, "HUDText").gameObject.AddComponent<bl_HUDText>();
        // capo is null for a network battle, which then has no EnemyCapo object at all.
        if (capo != null)
        {
            Go("EnemyCapo", t).AddComponent(capo);
        }
        LayResult(t, prefabs, result);
        return root;
    }

    /// <summary>
    /// The tag doubles as the object's name ("MyStation" or "EnemyStation"). type must derive from
    /// BaseStation or the cast throws InvalidCastException.
    /// </summary>
    static BaseStation Station(Transform parent, Type type, string tag, float x, GameObject bar)
    {
        GameObject go = Go(tag, parent);
        go.tag = tag;
        // The world position is set directly on the object; the Center and Point children below
        // are parented with local coordinates, so they start at the station's x.
        go.transform.position = new Vector3(x, 0, 0);
        BaseStation station = (BaseStation)go.AddComponent(type);
        station.info = new BaseInfo();
        station.bloodBar = bar.GetComponent<BloodBar>();
        go.AddComponent<CharacterLabel>().target = station;
        Go("Center", go.transform);
        Go("Point", go.transform);
        return station;
    }

    static void SpawnPoints(Transform parent, string name, float x)
    {
        Transform points = Go(name, parent).transform;
        // z takes -5, 0 and 5, so each side gets three points in a line across the field at its x,
        // for example (35, 0, -5), (35, 0, 0) and (35, 0, 5).
        for (int z = -5; z <= 5; z += 5)
        {
            Go("Pos", points).transform.position = new Vector3(x, 0, z);
        }
    }

    // A unit: its class, a navigation agent, a collider tagged "BaseCharacter" with the label the
    // scan reads, the points bullets and bars aim at, the muzzle with its effects, and the animation.
    static BaseCharacterUnit Unit(Transform prefabs, int id, Type type, Type anim, BaseBullet bullet, GameObject bar)
    {
        // The prefab is named after the enum member for its id.
        GameObject go = Go(((CharacterType)id).ToString(), prefabs);
        go.tag = "BaseCharacter";
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<AudioSource>();
        BaseCharacterUnit unit = (BaseCharacterUnit)go.AddComponent(type);
        go.AddComponent<CharacterLabel>().target = unit;
        Transform muzzle = Go("Muzzle", go.transform).transform;
        // All the shared serialized fields are set in one call. Flash and Flame are inactive
        // children of the muzzle, and both sound arrays start empty.
        Set(unit, "info", new BaseInfo { id = id }, "characterType", (CharacterType)id, "bulletPrefab", bullet, "bloodBar", bar,
            "center", Go("Center", go.transform).transform, "point", Go("Point", go.transform).transform, "muzzle", muzzle,
            "fireEffect", Go("Flash", muzzle, false).AddComponent<PlayParticle>(), "fire", Go("Flame", muzzle, false).AddComponent<FireEffect>(),
            "dieSounds", new AudioClip[0], "FireSound", new AudioClip[0]);
        // Only Medic gets a LineRenderer, and only TankAgent gets a barbette and its own empty
        // dieSound array.
        if (unit is Medic)
        {
            Set(unit, "lineRender", go.AddComponent<LineRenderer>());
        }
        if (unit is TankAgent)
        {
            Set(unit, "barbette", Go("Barbette", go.transform).transform, "dieSound", new AudioClip[0]);
        }
        Animator animator = Go("Model", go.transform).AddComponent<Animator>();
        // Only the jeep and tank prefabs get these nested renderer objects, and their paths are
        // fixed by the names given here. The tank's SkinnedMeshRenderer gets two fresh materials.
        if (anim == typeof(JeepAnim))
        {
            Go("1-jipuche_lunzi", Go("1-Jeep", go.transform).transform).AddComponent<MeshRenderer>();
        }
        if (anim == typeof(TankAnim))
        {
            SkinnedMeshRenderer tracks = Go("tank", Go("downAnim", Go("1-tank", go.transform).transform).transform).AddComponent<SkinnedMeshRenderer>();
            tracks.materials = new[] { new Material(), new Material() };
        }
        // The animation component is added last. Its anim field holds the single Animator on
        // Model, and unit points back to the class component.
        Set(go.AddComponent(anim), "anim", new[] { animator }, "unit", unit);
        return unit;
    }

    /// <summary>
    /// The slot's own object carries the SpawnFriendUI and the DGButton. Of its children, only CD
    /// is wired to a field; TankNum, Name and Image are created but not assigned.
    /// </summary>
    static SpawnFriendUI Slot(Transform t, BattleAssetUI assets)
    {
        SpawnFriendUI slot = t.gameObject.AddComponent<SpawnFriendUI>();
        slot.combatResources = assets;
        slot.cdImage = Image(t, "CD");
        Text(t, "TankNum");
        Text(t, "Name");
        Image(t, "Image");
        t.gameObject.AddComponent<DGButton>();
        return slot;
    }

    static void LayInformationBar(Transform t)
    {
        InformationBar bar = Add<InformationBar>(t, "InformationBar");
        UIPanelGroup group = bar.gameObject.AddComponent<UIPanelGroup>();
        // deffault is set to -1 on the bar's panel group. The two panels, with IDs 0 (unit) and 1
        // (skill), are created inactive.
        group.deffault = -1;
        BaseUIPanel unitPanel = Panel<BaseUIPanel>(bar.transform, "Unit", 0);
        Transform u = unitPanel.transform;
        // The bar reuses UI_RD_Center.CMProperties, the same holder the research panel fills, with
        // its own set of texts under Unit.
        bar.properties = new UI_RD_Center.CMProperties
        {
            name = Text(u, "Name"), lv = Text(u, "Level"), hp = Text(u, "HP"), defense = Text(u, "Defence"), attack = Text(u, "Attack"),
            attackDis = Text(u, "Distance"), moveSpeed = Text(u, "Speed"), attackSpeed = Text(u, "Rate"), people = Text(u, "People"),
            oil = Text(u, "Oil"), CD = Text(u, "CD")
        };
        BaseUIPanel skillPanel = Panel<BaseUIPanel>(bar.transform, "Skill", 1);
        bar.discribe = Text(skillPanel.transform, "Describe");
        group.panels.Add(unitPanel);
        group.panels.Add(skillPanel);
    }

    static void LayResult(Transform t, Transform prefabs, Type type)
    {
        // type must derive from CombatResult or the cast throws.
        CombatResult result = (CombatResult)Go("CombatResult", t).AddComponent(type);
        result.gameObject.AddComponent<AudioSource>();
        // sound holds two slots that start empty.
        result.sound = new AudioClip[2];
        result.panel = Go("Panel", result.transform, false);
        Transform p = result.panel.transform;
        DeadCharacterUILabel dead = Go("DeadLabel", prefabs).AddComponent<DeadCharacterUILabel>();
        Set(dead, "nameText", Text(dead.transform, "Name"), "numText", Text(dead.transform, "Num"), "icon", Image(dead.transform, "Icon"));
        ObjUIGrid grid = Go("ObjGrid", prefabs).AddComponent<ObjUIGrid>();
        Set(grid, "icon", Image(grid.transform, "Icon"), "nameText", Text(grid.transform, "Name"), "numText", Text(grid.transform, "Num"));
        // totalText holds the friendly total at index 0 and the enemy total at index 1. The
        // DeadLabel and ObjGrid templates live under the inactive Prefabs.
        Set(result, "resultText", Text(p, "Result"), "labelPrefab", dead, "friendListRoot", Go("FriendLosses", p).transform,
            "enemyListRoot", Go("EnemyLosses", p).transform, "totalText", new[] { Text(p, "FriendTotal"), Text(p, "EnemyTotal") },
            "ResultIcon", Image(p, "Icon"), "dropObjListRoot", Go("Drops", p).transform, "ObjGridPrefab", grid);
        // The Exit button is created but not wired to any field here.
        Button(p, "Exit");
    }
}
