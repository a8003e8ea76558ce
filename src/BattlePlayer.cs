using UnityEngine;
using System.Collections.Generic;
using dscore;

public class BattlePlayer : MonoBehaviour
{
	private NetworkPlayer player;
	private List<SkillItem> skills = new List<SkillItem>();
	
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
		string s = data.ToString();
		Debug.Log("skillRequest:"+s);

		string[] skillInfo = s.Split(',');
		
		ReleaseSkill(int.Parse(skillInfo[0]));
	}
	
	void CreateSkill(string skillsStr)
	{
		SkillPool pool = SkillPool.instance;
		CommanderPanel panel =  GameObject.FindGameObjectWithTag("Commander").GetComponent<CommanderPanel>();

		string[] skillStr = skillsStr.Split(new char[]{';'},System.StringSplitOptions.RemoveEmptyEntries);
		for(int i=0;i<skillStr.Length;i++)
		{
			string[] skillBase = skillStr[i].Split(new char[]{','},System.StringSplitOptions.RemoveEmptyEntries);
			
			SkillItem skillPrefab = Instantiate(pool.GetSkill(int.Parse(skillBase[0])));
			skillPrefab.transform.SetParent(transform);
			skillPrefab.info.level = int.Parse(skillBase[1]);
			skillPrefab.player = player;
			skillPrefab.info.flag = player.flag;
			skillPrefab.Init();
			
			if(player.islocalPlayer)
			{
				panel.skillGrids[i].Init(skillPrefab);
			}
			skills.Add(skillPrefab);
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
