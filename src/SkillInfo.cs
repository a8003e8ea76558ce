/*
 * Serializable data for one skill: identity, level, timing, activity, type, side, target type and
 * cost. ToDescribe turns it into multi-line tooltip text.
 */
using UnityEngine;

[System.Serializable]
public class SkillInfo
{
    public int id;
    /// <summary>
    /// 名称
    /// </summary>
    public string _name;
    /// <summary>
    /// 描述
    /// </summary>
    public string describe;
    /// <summary>
    /// 等级
    /// </summary>
    public int level;
    /// <summary>
    /// 持续时间
    /// </summary>
    public float duration;
    /// <summary>
    /// 冷却时间
    /// </summary>
    public float cd;
    /// <summary>
    /// 是否是主动技能
    /// </summary>
    public bool isActive;
    /// <summary>
    /// 类型
    /// </summary>
    public SkillType type;
    /// <summary>
    /// 指挥官阵营
    /// </summary>
    public int flag;
    /// <summary>
    /// 目标类型
    /// </summary>
    public TargetType targetType;
    /// <summary>
    /// 消耗
    /// </summary>
    public int expend;


    public SkillInfo() { }

    /// <summary>
    /// resetTime is stored as cd. isActive and flag are not set here and keep their defaults
    /// (false, 0) until assigned.
    /// </summary>
    public SkillInfo(int id,int level,string name,string describe,float duration,float resetTime,SkillType type,TargetType targetType,int expend)
    {
        this.id = id;
        this.level = level;
        this._name = name;
        this.describe = describe;
        this.duration = duration;
        this.cd = resetTime;
        this.type = type;
        this.targetType = targetType;
        this.expend = expend;
    }





    /// <summary>
    /// Builds the text line by line: name, effect and level, then duration and CD only when
    /// nonzero, then "Initiative" or "Passivity" from isActive. For example, a passive level-2
    /// skill with cd 5 and no duration gives the name, Effect, Level: 2, CD: 5 and Passivity.
    /// </summary>
    public string ToDescribe()
    {




        string description = _name;
        description += "\nEffect: " + this.describe;
        description += "\nLevel: " + this.level;
        if (this.duration != 0)
            description += "\nduration: " + this.duration;
        if (this.cd != 0)
            description += "\nCD: " + this.cd;
        if (this.isActive)
        {
            description += "\nInitiative";
        }
            
        else
            description += "\nPassivity";
        return description;
    }
}
