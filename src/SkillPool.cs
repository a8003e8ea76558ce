/*
 * Scene-wide skill registry exposed through a static instance set on Awake. Awake first
 * initialises every prototype in skills from database info, then sets up commanders. In a
 * networked battle that means one BattlePlayer per room player; otherwise it creates skill copies
 * for the selected commander from its skills string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SkillPool : MonoBehaviour
{
    public static SkillPool instance;

    [SerializeField] BattlePlayer playerPrefab;

    public List<SkillItem> skills;

    private void Awake()
    {
        instance = this;
        // InitSkill runs before CreatePlayer, so the prototypes that CreateSkill copies have
        // already gone through Init with database info.
        InitSkill();
        CreatePlayer();

    }

    /// <summary>
    /// Linear search by info.id; an unknown id falls back to the first prototype, so skills must
    /// not be empty.
    /// </summary>
    public SkillItem GetSkill(int id)
    {
        for(int i=0;i< skills.Count;++i)
        {
            if (skills[i].info.id == id)
                return skills[i];
        }
        return skills[0];
    }

    void InitSkill()
    {
        for(int i = 0; i < skills.Count; ++i)
        {
            skills[i].Init(dscore.DatabaseMgr.GetSkillInfo(skills[i].info));
        }
    }

    void CreatePlayer()
    {
        if (BattleManager.IsNetBattle)
        {
            for(int i = 0; i < MatchRoom.Instance.players.Count; ++i)
            {
                BattlePlayer player = Instantiate(playerPrefab);
                player.transform.SetParent(transform);
                player.Init(MatchRoom.Instance.players[i]);
            }

        }
        else
        {
            CreateSkill(GlobalDefine.SELECTED_COMMANDER.info.skillsStr);

        }

        
    }

    void CreateSkill(string skillsStr)
    {
        CommanderPanel commanderPanel = GameObject.FindGameObjectWithTag("Commander").GetComponent<CommanderPanel>();
        // Entries are separated by ';' and each holds "id,level"; for example, "3,2;7,1" creates
        // skill 3 at level 2 and skill 7 at level 1 in grids 0 and 1.
        string[] skillsData = skillsStr.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < skillsData.Length; ++i)
        {
            string[] skillData = skillsData[i].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);


            SkillItem skillItem = Instantiate(SkillPool.instance.GetSkill(int.Parse(skillData[0])));
            skillItem.transform.SetParent(transform);
            // The level is set on the copy before the parameterless Init, which several passive
            // skills read to decide whether to act.
            skillItem.info.level = int.Parse(skillData[1]);
            skillItem.Init();


            // The i-th entry goes into the i-th grid, so the panel needs at least as many grids as
            // there are entries.
            commanderPanel.skillGrids[i].Init(skillItem);
        }
    }
}
