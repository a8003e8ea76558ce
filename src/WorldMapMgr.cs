/*
 * Manages the world map's Map regions. On Start it finds the UI panel group, initialises every map
 * while the PlayerData database is open, has each map show its adjacent maps, and sets the battle
 * state to Idle. It also switches all maps between faction and resource colouring, looks maps up
 * by id, and highlights the current selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMapMgr : MonoBehaviour
{
	public Map current;
	public Map last;
	private UIPanelGroup manager;
	public List<Map> maps;
	/// <summary>
	/// Records which colouring ResOrFactionColor last applied; it starts true, so the first toggle
	/// switches to resources.
	/// </summary>
	private bool isFaction = true;

	void Start()
	{


		manager = GameObject.FindGameObjectWithTag("UIPanelManager").GetComponent<UIPanelGroup>();

		InitMap();
		BattleManager.state = BattleManagerState.Idle;
	}

	public void UpdateDes()
	{
		
		manager.ShowPanel(9);
		// Restores the previous selection's normal colour before the current map gets the select
		// material; current must be set first.
		if (last != null)
		{
			last.ShowMapColor();
		}
		
		current.material.material = MapMaterials.instance.select;
	}

	private void InitMap()
	{
		// All Init calls run between open and close. The adjacency pass runs afterwards, once
		// every map has been initialised.
		dscore.DatabaseMgr.open("PlayerData");
		for (int i = 0; i < maps.Count; ++i)
		{
			maps[i].Init();
		}
		
		dscore.DatabaseMgr.close();

		for(int i=0;i< maps.Count; ++i)
        {
			maps[i].ShowAdjacentMap();
		}
		
		
	}

	private void ClearSelect()
	{
		if (current != null)
		{
			current.ShowMapColor();
			current = null;
		}
	}

	public Map GetMap(int id)
	{
		for (int i = 0; i < maps.Count; ++i)
		{
			if (maps[i].info.id == id)
				return maps[i];
		}

		// Null when no map has that id.
		return null;
	}

	public void ShowResourceColor()
	{
		for(int i=0;i< maps.Count; ++i)
        {
			maps[i].displayMode = DisplayMode.Resource;
			maps[i].ShowMapColor();

		}
	}

	public void ShowFactionColor()
	{
		for (int i = 0; i < maps.Count; ++i)
		{
			maps[i].displayMode = DisplayMode.Faction;
			maps[i].ShowMapColor();
		}
	}

	public void ResOrFactionColor()
    {
        if (isFaction)
        {
			ShowResourceColor();
			isFaction = false;
		}
		else
        {
			ShowFactionColor();
			isFaction = true;
        }
    }

	public void ClickById(int id)
    {
		Map map = maps.Find(m => m.info.id == id);

        if (map)
        {
			map.OnClick(true);
        }
    }

}
