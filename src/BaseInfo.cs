/*
 * Unit template holding base stats, growth ratios, enhancement levels and production costs. init
 * turns base values, levels and ratios into baseAttribute and maxHP. ToDescribe runs init and
 * formats the result as a fixed-width stat card. The two SetInfo overloads fill an instance from
 * another template or from network character data; after the network overload, call init to
 * refresh derived stats.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BaseInfo : ICloneable{
    public int id;
    /// <summary>
    /// 名称
    /// </summary>
    public string _name = string.Empty;
    /// <summary>
    /// 介绍
    /// </summary>
    public string intro = string.Empty;
    /// <summary>
    /// 人物基础属性
    /// </summary>
    public BaseAttribute baseAttribute;
    /// <summary>
    /// 等级
    /// </summary>
    public int level = 1;
    /// <summary>
    /// 攻击强化等级
    /// </summary>
    public int attEnLv = 1;
    /// <summary>
    /// 防御强化等级
    /// </summary>
    public int defEnLv = 1;
    /// <summary>
    /// 生命强化等级
    /// </summary>
    public int hpEnLv = 1;
    public bool activateState;
    /// <summary>
    /// 制作CD
    /// </summary>
    public float CD = 2;
    /// <summary>
    /// 制作数量
    /// </summary>
    public int num = 1;
    /// <summary>
    /// 油量消耗
    /// </summary>
    public int expendOilNum = 8;
    /// <summary>
    /// 人口消耗
    /// </summary>
    public int expendPeopleNum = 2;
    public int defenceType = DefenceType.Light;
    public float hp = 100f;
    public float maxHP = 100;

    /// <summary>
    /// 基础攻击
    /// </summary>
    public float baseDamage = 10;
    /// <summary>
    /// 基础防御
    /// </summary>
    public float baseDefence = 10;
    public float attackDistance = 10;
    public float rotSpeed = 0.5f;
    public float scanRadius = 5;
    public float hpLvRatio = 0.015f;
    public float attLvRatio = 0.012f;
    public float defLvRatio = 0.012f;
    public float hpEnRatio = 0.02f;
    public float attEnRatio = 0.02f;
    public float defEnRatio = 0.02f;
    public BaseInfo() {

    }
    public BaseInfo(BaseInfo info) {
        SetInfo(info);
    }

    /// <summary>
    /// MemberwiseClone makes a shallow copy, so reference-type fields are shared with the source
    /// rather than duplicated.
    /// </summary>
    public object Clone() {
        return this.MemberwiseClone();
    }

    public void init() {
        // Each stat is base × ratio^level × enRatio^enLv. With the defaults (baseDamage 10,
        // attLvRatio 0.012, level 1, attEnRatio 0.02, attEnLv 1), damage comes out as 10 × 0.012 ×
        // 0.02 = 0.0024.
        baseAttribute.damage = this.baseDamage * Mathf.Pow(attLvRatio, level) * Mathf.Pow(attEnRatio, attEnLv);
        baseAttribute.hp = this.hp * Mathf.Pow(hpLvRatio, level) * Mathf.Pow(hpEnRatio, hpEnLv);
        baseAttribute.defence = this.baseDefence * Mathf.Pow(defLvRatio, level) * Mathf.Pow(defEnRatio, defEnLv);
        // The hp field stays as the base input; only maxHP takes the computed value.
        maxHP = baseAttribute.hp;
    }

    public string ToDescribe() {
        // Runs init first so the card reflects current levels. This also overwrites baseAttribute
        // and maxHP as a side effect.
        init();
        // Argument {10} is level, printed after the name on the first line. {0}–{9} follow the
        // order of the Format call below.
        string str = "{0,-9}"+"Lv: {10,-18}\n"+
                     "HP: {1,-8:f2} Att: {2,-8:f2} Def: {3,-8:f2}\n"+
                     "Speed: {4,-9:f2} Rate: {5,-8:f2} Dis: {6,-8:f2}\n" +
                     "CD: {7,-13}  Oil: {8,-8}   Pop: {9,-10}\n";

        BaseAttribute a = baseAttribute;
        return string.Format(str, this._name, a.hp, a.damage, a.defence, a.moveSpeed, a.attackRate, attackDistance, CD, expendOilNum, expendPeopleNum,level);
    }

    /// <summary>
    /// Copies every field except activateState, which keeps this instance's current value.
    /// </summary>
    public void SetInfo(BaseInfo info) {
        this.id = info.id;
        this._name = info._name;
        this.intro = info.intro;
        this.attackDistance = info.attackDistance;
        this.attEnLv = info.attEnLv;
        this.attEnRatio = info.attEnRatio;
        this.attLvRatio = info.attLvRatio;
        this.baseAttribute = info.baseAttribute;
        this.baseDamage = info.baseDamage;
        this.baseDefence = info.baseDefence;
        this.hp = info.hp;
        this.CD = info.CD;
        this.defEnLv = info.defEnLv;
        this.defEnRatio = info.defEnRatio;
        this.defLvRatio = info.defLvRatio;
        this.expendOilNum = info.expendOilNum;
        this.expendPeopleNum = info.expendPeopleNum;
        this.hpEnLv = info.hpEnLv;
        this.hpEnRatio = info.hpEnRatio;
        this.hpLvRatio = info.hpLvRatio;
        this.level = info.level;
        this.maxHP = info.maxHP;
        this.num = info.num;
        this.rotSpeed = info.rotSpeed;
        this.scanRadius = info.scanRadius;
        this.defenceType = info.defenceType;
    }

    /// <summary>
    /// Only level and the three enhancement levels come from the network record. Every other field,
    /// including derived stats, is left as it was until init runs.
    /// </summary>
    internal void SetInfo(Net_CharacterInfo info) {
        level = info.level;
        this.attEnLv = info.attEh;
        this.defEnLv = info.defenceEh;
        this.hpEnLv = info.hpEh;
    }
}
