/*
 * Holds the battle scene's shared setup: on Start it finds both stations, the spawn points and the
 * team roots. It spawns unit prefabs for each side in round-robin spawn order, answers side and
 * station lookups by combat flag, and turns a station's death into an OnCombatFinished event. A
 * static state tells other code which kind of battle, if any, is running.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using dscore;

public enum BattleManagerState
{
	Idle = 0,
	Training,
	Standalone,
	Rank,
	Waiting
}
		
public class BattleManager : Singleton<BattleManager>
{
	public List<BaseCharacterUnit> characters = new List<BaseCharacterUnit>();
	public List<Transform> friendPos = new List<Transform>();
	
	public List<Transform> enemyPos = new List<Transform>();
	
	
	public Transform friendRoot;
	
	public Transform enemyRoot;
	
	public static BattleManagerState state;
	[System.NonSerialized]
	public List<BaseCharacter> allCharacter = new List<BaseCharacter>();
	
	public BaseStation friendStation;
	public BaseStation enemyStation;
	
	Vector3 friendCurrentSpawnPos;
	Vector3 enemyCurrentSpawnPos;
	
	private bool inited;
	
	/// <summary>
	/// The inited guard makes repeated Start calls harmless; FriendPos and EnemyPos each need at
	/// least one child, since the first spawn position is read from index 0.
	/// </summary>
	public void Start()
	{
		if(!inited)
		{
			GameObject myStation = GameObject.FindWithTag("MyStation");
			if(myStation)
			{
				friendStation = myStation.GetComponent<BaseStation>();
			}
			
			GameObject eStation = GameObject.FindGameObjectWithTag("EnemyStation");
			if(eStation)
			{
				enemyStation = eStation.GetComponent<BaseStation>();
			}

			FindSpawnPos("FriendPos",friendPos);
			FindSpawnPos("EnemyPos",enemyPos);

			friendCurrentSpawnPos = friendPos[0].position;
			enemyCurrentSpawnPos = enemyPos[0].position;
			
			friendRoot = GameObject.FindGameObjectWithTag("FriendRoot").transform;
			enemyRoot = GameObject.FindGameObjectWithTag("EnemyRoot").transform;
			
			EventModule.registerOut("onStationDie",this,"onStationDie");

			inited = true;
		}
	}
	
	void OnDestroy()
	{
		EventModule.deregisterOut(this);
	}
	
	/// <summary>
	/// Hides the health bar and passes the fallen station's combat flag on, so listeners learn
	/// which side lost.
	/// </summary>
	public void onStationDie(BaseCharacter character)
	{
		GameObject bar = GameObject.FindGameObjectWithTag("BloodBar");
		if(bar != null)
		{
			bar.SetActive(false);	
		}
		EventModule.fireOut("OnCombatFinished",character.combat_flag);
	}
	
	/// <summary>
	/// Collects the direct children of the named child transform in hierarchy order; a missing
	/// child leaves the list untouched.
	/// </summary>
	void FindSpawnPos(string posName,List<Transform> posList)
	{
		Transform spawnRoot = this.transform.Find(posName);
		if(spawnRoot)
		{
			for(int i=0;i<spawnRoot.childCount;i++)
			{
				posList.Add(spawnRoot.GetChild(i));
			}
		}
	}

	/// <summary>
	/// Chooses the side from the network player's flag and initialises the unit with that player's
	/// own character data and its network id.
	/// </summary>
	public BaseCharacterUnit SpawnCharacter(int id,NetworkPlayer player,string netId)
	{
		BaseCharacterUnit character = null;
		if(player.flag == GlobalDefine.Flags.ENEMY)
			 character = SpawnEnemy(id);
		else
			 character = SpawnFriend(id);
		character.Init(GameController.core.gameResources.GetCharacterItem(id).info,player,netId,player.GetCharacter(id));
		return character;
	}
	
	/// <summary>
	/// The side follows the local player's flag, and only the shared character info is passed to
	/// Init.
	/// </summary>
	public BaseCharacterUnit SpawnCharacter(int id)
	{
		BaseCharacterUnit character = null;
		if(GlobalDefine.PLAYER_FLAG == GlobalDefine.Flags.ENEMY)
			character = SpawnEnemy(id);
		else
			character = SpawnFriend(id);
		character.Init(GameController.core.gameResources.GetCharacterItem(id).info);
		return character;
	}
	
	int friendSpawnIndex =0;
	/// <summary>
	/// Units face -90 degrees on Y and are sent against the enemy station. After each spawn the
	/// index advances and wraps, so with three friend positions it runs 1, 2, 0, 1, and the
	/// indicator shows the next spawn point to a player on this side.
	/// </summary>
	public BaseCharacterUnit SpawnFriend(int id)
	{
		var indicator = BattleIndicator.instance;
		
		BaseCharacterUnit character = Instantiate(GetCharacterPrefab(id));
		character.transform.position = friendCurrentSpawnPos;
		character.transform.localRotation = Quaternion.Euler(0, -90,0);
		character.combat_flag = GlobalDefine.Flags.FRIEND;
		character.station = enemyStation;
		
		character.transform.SetParent(friendRoot,true);
		friendSpawnIndex += 1;
		if(friendSpawnIndex >= friendPos.Count)
		{
			friendSpawnIndex = 0;
		}
		friendCurrentSpawnPos = friendPos[friendSpawnIndex].position;
		if(GlobalDefine.PLAYER_FLAG == GlobalDefine.Flags.FRIEND)
		{
			indicator.Show(friendSpawnIndex);
		}

		return character;
	}
	
	int enemySpawnIndex = 0;
	/// <summary>
	/// Mirror of SpawnFriend for the enemy side: units face 90 degrees and attack the friendly
	/// station.
	/// </summary>
	public BaseCharacterUnit SpawnEnemy(int id)
	{
		var indicator = BattleIndicator.instance;
		BaseCharacterUnit character = Instantiate(GetCharacterPrefab(id));
		character.transform.position = enemyCurrentSpawnPos;
		character.transform.localRotation = Quaternion.Euler(0,90,0);
		character.combat_flag = GlobalDefine.Flags.ENEMY;
		character.station = friendStation;
		character.transform.SetParent(enemyRoot,true);

		enemySpawnIndex += 1;
		if(enemySpawnIndex >= enemyPos.Count)
		{
			enemyCurrentSpawnPos = enemyPos[0].position;
			enemySpawnIndex = 0;
		}
		enemyCurrentSpawnPos = enemyPos[enemySpawnIndex].position;
		if(GlobalDefine.PLAYER_FLAG == GlobalDefine.Flags.ENEMY)
		{
		indicator.Show(enemySpawnIndex);
		}
		return character;
	}
	
	/// <summary>
	/// Returns the first prefab whose info id matches, falling back to the first prefab in the list
	/// when none does.
	/// </summary>
	public BaseCharacterUnit GetCharacterPrefab(int id)
	{
		foreach(BaseCharacterUnit c in characters)
		{
			if(c.info.id == id)
			{
				return c;
			}
		}
		return characters[0];
	}
	
	/// <summary>
	/// Only the Idle state counts as ready; any other state also shows a warning dialog each time
	/// this is read.
	/// </summary>
	public static bool IsReady
	{
		get
		{
		if(state != BattleManagerState.Idle)
		 Dialog.Instance.LogWarning("Seraching...");
		return state == BattleManagerState.Idle;
		}
	}

	public static bool IsNetBattle
	{
		get{
			return state == BattleManagerState.Training
					|| state == BattleManagerState.Rank;
		}
	}
	public static bool IsBattle
	{
		get{
			return state == BattleManagerState.Training
					|| state == BattleManagerState.Rank
					|| state == BattleManagerState.Standalone;
		}
	}
	
	public CharacterLabel[] GetCharacters(int flag)
	{
		Transform team = friendRoot;
		// A flag equal to the local player's flag selects the friendly root, any other value the
		// enemy root.
		if(flag != GlobalDefine.PLAYER_FLAG)
		{
			team = enemyRoot;
		}
		
		return team.GetComponentsInChildren<CharacterLabel>();
	}
	
	/// <summary>
	/// The enemy flag maps to the enemy station and every other flag to the friendly one;
	/// GetEnemyStation swaps the two.
	/// </summary>
	public BaseStation GetMyStation(int flag)
	{
		if(flag == GlobalDefine.Flags.ENEMY)
		{
			return enemyStation;
		}
		return friendStation;
	}
	
	public BaseStation GetEnemyStation(int flag)
	{
		if(flag == GlobalDefine.Flags.ENEMY)
		{
			return friendStation;
		}
		return enemyStation;
	}

	/// <summary>
	/// Linear search of allCharacter by network id; returns null when no character matches.
	/// </summary>
	internal BaseCharacter GetFieldCharacter (string netId)
	{
		for (int i = 0; i < allCharacter.Count; i++) {
			BaseCharacter c = allCharacter[i];
			if(c.netId.Equals(netId))
			{
				return c;
			}
		}
		return null;
	}
}
