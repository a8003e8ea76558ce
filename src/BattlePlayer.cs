/*
 * Builds one player's commander skills from a text list and releases them when an onReleaseSkill
 * event names their id. The local player's skills are also bound to the commander panel's grid
 * slots.
 */
using UnityEngine;
using System.Collections.Generic;
using dscore;

public class BattlePlayer : MonoBehaviour
{
	private NetworkPlayer player;
	private List<SkillItem> skills = new List<SkillItem>();
	
	/// <summary>
	/// player must be set before CreateSkill, which hands it to each skill.
	/// </summary>
	public void Init(NetworkPlayer player)
	{
		this.player = player;
		CreateSkill(player.commanderinfo.skill);
		EventModule.registerOut("onReleaseSkill",this,"onReleaseSkill");		
	}
	
	void OnDestroy()
	{
		EventModule.deregisterOut(this);
	}
	
	public void onReleaseSkill(string data)
	{
		Debug.Log("skillRequest:"+data);

		// Only the first comma-separated field, the skill id, is used.
		string[] skillInfo = data.Split(',');
		
		ReleaseSkill(int.Parse(skillInfo[0]));
	}
	
	void CreateSkill(string skillsStr)
	{
		SkillPool pool = SkillPool.instance;
		CommanderPanel panel =  GameObject.FindGameObjectWithTag("Commander").GetComponent<CommanderPanel>();

		// Entries look like "id,level" separated by semicolons; empty entries are dropped, so a
		// trailing semicolon is harmless.
		string[] skillEntries = skillsStr.Split(new char[]{';'},System.StringSplitOptions.RemoveEmptyEntries);
		for(int i=0;i<skillEntries.Length;i++)
		{
			string[] skillFields = skillEntries[i].Split(new char[]{','},System.StringSplitOptions.RemoveEmptyEntries);
			
			SkillItem skill = Instantiate(pool.GetSkill(int.Parse(skillFields[0])));
			skill.transform.SetParent(transform);
			skill.info.level = int.Parse(skillFields[1]);
			skill.player = player;
			skill.info.flag = player.flag;
			skill.Init();
			
			if(player.islocalPlayer)
			{
				// The i-th skill fills the i-th panel grid.
				panel.skillGrids[i].Init(skill);
			}
			skills.Add(skill);
		}
	}
	
	void ReleaseSkill(int id)
	{
		for(int i=0;i<skills.Count;i++)
		{
			if(skills[i].info.id == id)
			{
				skills[i].Release();
			}
		}
	}
}
