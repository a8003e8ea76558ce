/*
 * Builds a commander's skills, army and cost items by parsing strings in CommanderInfo and
 * resolving ids through GameController.core.gameResources. Init runs InitSkill then InitArmy,
 * while SetCostObj is called separately. Any malformed number makes int.Parse throw.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Commander
{
    public CommanderInfo info;
    public List<SkillInfo> skillinfoList = new List<SkillInfo>();
    public List<CharacterItem> army = new List<CharacterItem>();
    public List<DSObject> costObjList = new List<DSObject>();

    public void InitSkill()
    {
        // Pairs of id,level are separated by semicolons: "3,2;5,1" gives skill 3 at level 2 and
        // skill 5 at level 1. The list is not cleared, so calling this twice appends duplicates.
        string[] skillList = info.skillsStr.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < skillList.Length; i++)
        {
            string[] fields = skillList[i].Split(new char[] { ',' });
            SkillInfo skill = new SkillInfo();
            skill.id = int.Parse(fields[0]);
            skill.level = int.Parse(fields[1]);
            skillinfoList.Add(skill);
        }
    }
    public void InitArmy()
    {
        // Army ids are comma-separated, e.g. "4,9" adds items 4 and 9 in that order.
        var armyList = info.armyStr.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < armyList.Length; i++)
        {
            CharacterItem character = GameController.core.gameResources.GetCharacterItem(int.Parse(armyList[i]));
            army.Add(character);
        }
    }
    public void Init()
    {
        InitSkill();
        InitArmy();
    }
    public void SetCostObj()
    {
        costObjList.Clear();
        // Uses the same id,count;id,count format as skills, but the list is cleared first, so
        // repeated calls replace it.
        var objList = info.costObjectStr.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < objList.Length; i++)
        {
            int id, num;
            var objInfo = objList[i].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            id = int.Parse(objInfo[0]);
            num = int.Parse(objInfo[1]);
            var obj = GameController.core.gameResources.GetObject(id);
            var dsobj = new DSObject(obj);
            dsobj.num = num;
            costObjList.Add(dsobj);
        }
    }
    /// <summary>
    /// True when any army item has the given info.id.
    /// </summary>
    public bool CheckItem(int id)
    {
        for (int i = 0; i < army.Count; i++)
        {
            if (army[i].info.id == id)
                return true;
        }
        return false;
    }

    public string ToDescribe()
    {
        var des = "Name: {0}\nLv. {1}\nCarried: {2}\nPeople: {3}";
        des = string.Format(des, info._name, info.level, info.carriedPopulation, info.maxPopulation);
        return des;
    }
}

[Serializable]
public struct CommanderInfo
{
    public int id;
    public string _name;
    public int level;
    public string des;
    public int carriedPopulation;
    public int maxPopulation;
    public string skillsStr;
    public string armyStr;
    public bool activateState;
    public BaseAsset expend;
    public string costObjectStr;
    /// <summary>
    /// Level 3 gives 20 + 6 = 26.
    /// </summary>
    public int maxOil
    {
        get { return 20 + level * 2; }
    }
    public void Init()
    {
        // Level 3 gives carriedPopulation 106 and maxPopulation 23.
        carriedPopulation = 100 + level * 2;
        maxPopulation = 20 + level;
    }
}
