/*
 * Records casualties per side during a battle and, when a station falls, settles rewards and shows
 * the result screen. BattleRecord counts deaths by unit id on onCharacterDie. On the same
 * onStationDie event, CombatResult fills the panel from BattleRecord's lists, awards experience
 * and deducts oil. Rank battles take a star and count a game at start, and a win adds two more.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using dscore;

public class BattleRecord:MonoBehaviour
{
	public List<SimpleCharacterInfo> friendDiedCharacterList = new List<SimpleCharacterInfo>();
	public List<SimpleCharacterInfo> enemyDiedCharacterList = new List<SimpleCharacterInfo>();
	void Start ()
	{
		EventModule.registerOut("onCharacterDie",this,"onCharacterDie");
		EventModule.registerOut("onStationDie",this,"onStationDie");
		// Charging the loss up front means a finished rank win nets one star: two added minus one
		// taken.
		if(BattleManager.state == BattleManagerState.Rank)
		{
			GameController.core.gameResources.PVPInfo.total ++;
			GameController.core.gameResources.PVPInfo.MinusStar(1);
		}
	}

	void OnDestroy()
	{
		EventModule.deregisterOut(this);
	}

	/// <summary>
	/// Writes the resource count of each unit type the player lost to the database. A standalone
	/// win then unlocks a locked map and grants its drops, and a rank win counts a victory.
	/// </summary>
	public void onStationDie(BaseCharacter character)
	{
		for (int i = 0; i < friendDiedCharacterList.Count; i++) {
			SimpleCharacterInfo diedInfo = friendDiedCharacterList[i];
			
			CharacterItem characterItem = GameController.core.gameResources.GetCharacterItem(diedInfo.info.id);
			
			DatabaseMgr.SetCharacterNum(diedInfo.info.id,characterItem.info.num);
		}
		if(character.combat_flag != GlobalDefine.PLAYER_FLAG && BattleManager.state == BattleManagerState.Standalone)
		{
			//攻克之后会获得更多资源
			if(GlobalDefine.SELECTED_MAP.mapState == MapState.Lock)
			{
				DatabaseMgr.ActivateMap(GlobalDefine.SELECTED_MAP.id);
			}
			Earnings();
		}

		if(character.combat_flag != GlobalDefine.PLAYER_FLAG && BattleManager.state == BattleManagerState.Rank)
		{
			GameController.core.gameResources.PVPInfo.victroy ++;
			GameController.core.gameResources.PVPInfo.AddStar(2);
		}
		PrintDiedListDetails();
	}

	/// <summary>
	/// Keeps one entry per unit id and side: the first death creates it with num 1 and later deaths
	/// increment it, so three lost tanks give one entry with num 3.
	/// </summary>
	public void onCharacterDie(BaseCharacter character)
	{
		int id = character.info.id;
		SimpleCharacterInfo target = GetSimpleCharacter(id,character.combat_flag);
		if(target != null)
		{
			target.info.num ++;
		}
		else
		{
			target = new SimpleCharacterInfo(character.info,character.characterType);
			target.info.num = 1;
			if(character.combat_flag == GlobalDefine.PLAYER_FLAG)
			{
				friendDiedCharacterList.Add(target);
			}
			else
			{
				enemyDiedCharacterList.Add(target);
			}
		}
	}
	
	SimpleCharacterInfo GetSimpleCharacter(int id, int faction)
	{
		List<SimpleCharacterInfo> list = new List<SimpleCharacterInfo>();

		// The side is chosen against the local player's flag, matching how onCharacterDie files
		// entries.
		if(faction == GlobalDefine.PLAYER_FLAG)
		{
			list = friendDiedCharacterList;
		}
		else
		{
			list = enemyDiedCharacterList;
		}
		
		foreach(SimpleCharacterInfo c in list)
		{
			 if(c.info.id == id)
			 {
					return c;
			 }
		}
		return null;
	}
	
	public void PrintDiedListDetails()
	{
		for(int i=0;i<friendDiedCharacterList.Count;i++)
		{
			SimpleCharacterInfo temp = friendDiedCharacterList[i];
			Debug.Log("lost:"+temp.type+" num:"+temp.info.num);
		}
	}
	
	public void Reset()
	{
		friendDiedCharacterList.Clear();
		enemyDiedCharacterList.Clear();
	}
	//通关之后加资源
	void Earnings()
	{
		Map.MapInfo map = GlobalDefine.SELECTED_MAP;

		for(int i=0;i<map.dropObjList.Count;i++)
		{
			DSObject o = map.dropObjList[i];
			DatabaseMgr.AddObject(o.id,o.num);
		}
	}
	
}

public class SimpleCharacterInfo
{
	public CharacterType type;
	public BaseInfo info = new BaseInfo();
	
	public SimpleCharacterInfo(){}
	/// <summary>
	/// Fills its own BaseInfo through SetInfo and keeps the unit type for logging.
	/// </summary>
	public SimpleCharacterInfo(BaseInfo info,CharacterType type)
	{
		this.info.SetInfo(info);
		this.type = type;
	}
}


public class CombatResult:MonoBehaviour
{
	public GameObject panel;
	public AudioClip[] sound;
	
	[SerializeField]
	protected Text resultText;
	[SerializeField]
	private DeadCharacterUILabel labelPrefab;
	[SerializeField]
	private Transform friendListRoot;
	[SerializeField]
	private Transform enemyListRoot;

	[SerializeField]
	private Text[] totalText;
	
	[SerializeField]
	protected Image ResultIcon;
	
	[SerializeField]
	protected Material greyMat;
	[SerializeField]
	private Transform dropObjListRoot;
	[SerializeField]
	private ObjUIGrid ObjGridPrefab;
	
	private int expCharacterNum;	//消耗数量
	private int expOilNum;
	private int expPeopleNum;
	
	private NetworkPlayer quitPlayer;
	
	public void Start()
	{
		EventModule.registerOut("onStationDie",this,"onStationDie");
		EventModule.registerOut("onPlayerQuit",this,"onPlayerQuit");
		EventModule.registerOut("onLeaveGame",this,"onLeaveGame");
	}
	
	public void OnDestroy()
	{
		EventModule.deregisterOut(this);
	}

	/// <summary>
	/// Zeroes the hp of the quitting side's station; a message is shown only when the other player
	/// quit.
	/// </summary>
	public void onPlayerQuit(NetworkPlayer t)
	{
		quitPlayer = t;
		if(t != MatchRoom.Instance.localPlayer)
		{
			Dialog.ShowMessagePane("Surrendered","your enemy has surrendered");
		}
		if(quitPlayer.flag == GlobalDefine.Flags.FRIEND)
		{
			BattleManager.instance.friendStation.info.baseAttribute.hp = 0;
		}
		else
		{
			BattleManager.instance.enemyStation.info.baseAttribute.hp = 0;
		}
	}
	
	/// <summary>
	/// Sprite index 0 and sound 0 mark a win, index 1 and sound 1 a loss; drops are listed only for
	/// standalone or waiting battles.
	/// </summary>
	public virtual void onStationDie(BaseCharacter station)
	{
		panel.SetActive(true);
		if (station.combat_flag != GlobalDefine.PLAYER_FLAG) {
			PlaySound(true);
			ResultIcon.sprite = SpriteMgr.GetCombatResultSprite(0);

			if(BattleManager.state == BattleManagerState.Standalone||BattleManager.state == BattleManagerState.Waiting)
				CreateDropObjList();
		}
		else
		{
			PlaySound(false);
			ResultIcon.sprite = SpriteMgr.GetCombatResultSprite(1);
		}
		CreateDeadList();
	}
	
	protected void CreateDropObjList()
	{
		List<DSObject> olist = GlobalDefine.SELECTED_MAP.dropObjList;
		if(olist == null || olist.Count == 0) return;
		for(int i=0;i<olist.Count;i++)
		{
			ObjUIGrid grid = Instantiate(ObjGridPrefab);
			grid.Init(olist[i],dropObjListRoot,Vector3.one);
			grid.onClick += grid_onClick;
		}
	}

	void grid_onClick (ObjUIGrid obj)
	{
		Dialog.Instance.LogWarning(obj.target._name,0.5f);
	}
	
	/// <summary>
	/// Network battles leave through a leaveGame request; other battles go straight to onLeaveGame.
	/// </summary>
	public void ExitCombat()
	{
		if(BattleManager.IsNetBattle)
		{
			EventModule.fireIn("leaveGame");
		}else{
			onLeaveGame();
		}
	}
	
	/// <summary>
	/// Resetting to Idle makes BattleManager.IsReady true again.
	/// </summary>
	public void onLeaveGame()
	{
		SceneLoader.instance.Load("World");
		BattleManager.state = BattleManagerState.Idle;
	}

	
	protected void PlaySound(bool win)
	{
		// Needs an AudioSource on this object and at least two clips.
		if(GameSetting.Instance.AudioEffectSwitch)
		{
			AudioSource audio = GetComponent<AudioSource>();
			if(win)
			{
				audio.clip = sound[0];
			}
			else 
			{
				audio.clip = sound[1];
			}
			audio.Play();
		}
	}

	/// <summary>
	/// Creates the dead list.
	/// </summary>
	public void CreateDeadList ()
	{
		// SetTotalNum reuses shared fields, so each side's text must be written before the next
		// call overwrites them.
		BattleRecord br = GameObject.FindGameObjectWithTag("BattleManager").GetComponent<BattleRecord>();
		StartCoroutine(CreateDeadCharaLabelListByFaction(br.friendDiedCharacterList,friendListRoot));
		StartCoroutine(CreateDeadCharaLabelListByFaction(br.enemyDiedCharacterList,enemyListRoot));

		SetTotalNum(br.friendDiedCharacterList);
		totalText[0].text = "unit:"+expCharacterNum +"  oil:"+expOilNum+ "  popu:"+expPeopleNum;
		
		SetTotalNum(br.enemyDiedCharacterList);
		totalText[1].text = "unit:"+expCharacterNum +"  oil:"+expOilNum+ "  popu:"+expPeopleNum;
		
		AddExpToPlayer(br);
	}
	
	/// <summary>
	/// Removes any labels already under root, then adds one label per entry, each after the end of
	/// a frame.
	/// </summary>
	IEnumerator CreateDeadCharaLabelListByFaction(List<SimpleCharacterInfo> list,Transform root)
	{
		DeadCharacterUILabel[] labels = root.GetComponentsInChildren<DeadCharacterUILabel>();
		for(int i=0;i<labels.Length;i++)
		{
			labels[i].Remove();
		}
		for(int i=0;i<list.Count;i++)
		{		
			DeadCharacterUILabel uiLabel = Instantiate(labelPrefab);
			uiLabel.transform.SetParent(root);
			uiLabel.Init(list[i]);
			uiLabel.transform.localScale = Vector3.one;
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Sums units, oil and population over a list, weighting per-unit costs by death count: two
	/// units costing 30 oil each add 60.
	/// </summary>
	void SetTotalNum(List<SimpleCharacterInfo> list)
	{
		expCharacterNum = 0;
		expOilNum = 0;
		expPeopleNum = 0;
		for(int i=0;i<list.Count;i++)
		{
			expCharacterNum +=list[i].info.num;
			expOilNum += list[i].info.expendOilNum*list[i].info.num;
			expPeopleNum += list[i].info.expendPeopleNum*list[i].info.num;
		}
	}
	
	/// <summary>
	/// Experience equals the population lost in the enemy list. The friendly totals computed last
	/// supply the oil deducted from the player's assets, and then the battle's oil counter is
	/// reset.
	/// </summary>
	void AddExpToPlayer(BattleRecord br)
	{
		if(GlobalDefine.PLAYER_FLAG == GlobalDefine.Flags.FRIEND)
		{
			SetTotalNum(br.enemyDiedCharacterList);
			GameController.core.account.AddExp(expPeopleNum);

			SetTotalNum(br.friendDiedCharacterList);
		}
		else
		{
			SetTotalNum(br.enemyDiedCharacterList);
			GameController.core.account.AddExp(expPeopleNum);

			SetTotalNum(br.friendDiedCharacterList);
		}

		DatabaseMgr.AddBaseAsset(new BaseAsset(-expOilNum, 0,0,0,0));

		BattleAssetManager.costOil = 0; // 重置战斗中消耗
	}
}
