/// <summary>
/// Shared enumerations, defence constants and generic delegates. CharacterType starts at 1 and
/// ResType at 0 for None, while the others count from 0. Battlemsg_ID names the kinds of room
/// message, and ClickHandler passes the clicked sender.
/// </summary>
public enum CharacterType
{
    Soldier = 1,
    Firebat,
    Medic,
    Ghost,
    Jeep,
    Tank,
    BigFoot,
    Plane,
    Station
}

public enum ResType
{
    None = 0,
    Oil = 1,
    Iron = 2,
    Rare = 3,
    Money = 4
}

public enum MapState
{
    None,
    CannotOccupy,
    CanOccupy,
    HasBeenOccupy,
    /// <summary>
    /// Lock has the same value as CanOccupy, so the two compare equal.
    /// </summary>
    Lock = CanOccupy
}

public enum SkillType
{
    Buff,
    Debuff,
    Attack,
    Control,
    BaseStation,
    Res
}

public enum TargetType
{
    Self,
    Friend,
    Enemy,
    All
}

public enum EnhanceType
{
    hp,
    def,
    att
}

public enum ArmourType
{
    Light,
    Machine
}

public enum DisplayMode
{
    Faction,
    Resource
}

public class DefenceType
{
    public const int NoDefence = 0;
    public const int Light = 1;
    public const int Machine = 2;
}

public enum Battlemsg_ID
{
    SyncHp,
    Chat,
    PlayerInfo,
    Spawn,
    Skill,
    Quit
}

public delegate void ClickHandler<T>(T sender);

public delegate void m_EventHandler<T>(T t);
