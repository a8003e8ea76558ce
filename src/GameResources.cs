/*
 * Holds the player's in-memory resources: base asset amounts and growth rates read from the
 * database, the army roster, the commander list, the object catalog and PVP info. Init must run
 * after GameController.core.account exists, because offline growth and the commander selection
 * both read that account. Update is meant to be called often; once the hourly deadline in
 * nextClearTime passes, it credits another hour of growth through LoadOfflineGrow. The cost checks
 * ResEnough and ObjEnough show a dialog listing shortfalls, while Expend and ExpendObj write
 * deductions straight to the database.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameResources
{
	public BaseAsset baseAsset;
	public BaseAsset growAsset;
	/// <summary>
	/// Deadline in whole seconds on the Time.realtimeSinceStartup clock at which the next hour of
	/// growth is credited, set by LoadOfflineGrow.
	/// </summary>
	public long nextClearTime;
	public List<CharacterItem> army = new List<CharacterItem>();
	public List<Commander> commanders = new List<Commander>();
	public List<DSObject> objectList = new List<DSObject>();
	public PVPInfo PVPInfo = new PVPInfo();

	public GameResources()
	{

	}

	public void Init()
	{
		this.baseAsset = dscore.DatabaseMgr.GetBaseAsset();
		this.growAsset = dscore.DatabaseMgr.GetAssetGrowState();
		// growAsset must be loaded before this call, because the offline payout is computed from
		// it.
		this.LoadOfflineGrow ();
		this.PVPInfo.Load ();

		this.InitArmy ();
		this.InitCommanders ();
		dscore.DatabaseMgr.GetAllObjList (objectList);

		dscore.Account account = GameController.core.account;
		// An account with no chosen commander (0) gets the first commander, so commanders must
		// hold at least one entry by this point.
		if (account.currCommand == 0) {
			account.currCommand = this.commanders [0].info.id;
		}
		GlobalDefine.SELECTED_COMMANDER = this.GetCommander (account.currCommand);
		GlobalDefine.PLAYER_FLAG = GlobalDefine.Flags.FRIEND;
	}

	public void Update()
	{
		if (Time.realtimeSinceStartup - this.nextClearTime >= 0) {
			this.LoadOfflineGrow ();
		}
	}

	public void RefreshAsset()
	{
		this.baseAsset = dscore.DatabaseMgr.GetBaseAsset ();
		this.growAsset = dscore.DatabaseMgr.GetAssetGrowState ();
	}

	internal void InitArmy()
	{
		// On a second call the roster is kept, and each entry's info is re-read from the database
		// instead of being rebuilt.
		if (this.army.Count > 0) {
			for (int i = 0; i < this.army.Count; i++) {
				this.army[i].info = dscore.DatabaseMgr.GetCharacterInfo (this.army[i].info);
			}

			return;
		}

		SQliteHelper db = dscore.DatabaseMgr.GetDB ("PlayerData");
		// Reads rows by rowid 1 to 255 and stops at the first row whose id does not parse, so rows
		// after a gap are never loaded.
		for (int i = 1; i < 256; i++) {
			db.ExecuteQuery ("select id from CharacterInfo where rowid = " + i);
			int id = 0;
			if (!int.TryParse (db.GetValue (db.dbReader, 0), out id)) {
				break;
			}
			string intro = "Reserved position";
			BaseInfo characterInfo = new BaseInfo ();
			characterInfo.id = id;
			dscore.DatabaseMgr.GetCharacterInfo (characterInfo);
			intro = characterInfo.intro;
			// The starting count is ten times expendPeopleNum; for example, 3 gives 30.
			CharacterItem item = new CharacterItem (characterInfo, intro, characterInfo.expendPeopleNum * 10);
			item.type = DSTranslation.GetCharacterType(id);
			army.Add (item);
		}

		db.CloseSqliteConnection ();
	}

	public void InitCommanders()
	{
		if (this.commanders.Count > 0) {
			for (int i = 0; i < commanders.Count; i++) {
				dscore.DatabaseMgr.SetCommanderInfo (commanders [i]);
			}

			return;
		}

		SQliteHelper db = dscore.DatabaseMgr.GetDB("PlayerData");
		int commanderNum = 0;
		commanderNum = dscore.DatabaseMgr.GetTableCount ("PlayerData", "Commander");

		// Queries ids 0 to commanderNum-1 and skips any id that is missing, so ids at or above the
		// row count are never read.
		for (int i = 0; i < commanderNum; i++) {
			db.ExecuteQuery ("select id from Commander where id = " + i);
			int id = 0;
			if (!int.TryParse (db.GetValue (db.dbReader, 0), out id)) {
				continue;
			}

			Commander commander = dscore.DatabaseMgr.GetCommanderInfo(id);
			commander.info.Init ();
			commander.Init ();
			this.commanders.Add (commander);
		}

		db.CloseSqliteConnection ();
	}

	public CharacterItem GetCharacterItem(int id)
	{
		for (int i = 0; i < this.army.Count; i++) {
			if (this.army [i].info.id == id) {
				return this.army [i];
			}
		}

		return null;
	}

	public CommanderInfo GetCommanderInfo(int id)
	{
		for (int i = 0; i < this.commanders.Count; i++) {
			if (id == this.commanders [i].info.id) {
				return this.commanders[i].info;
			}
		}

		// Unlike GetCommander, an unknown id falls back to the first commander's info instead of
		// null.
		return this.commanders [0].info;
	}

	public Commander GetCommander(int id)
	{
		for (int i = 0; i < this.commanders.Count; i++) {
			if (id == this.commanders [i].info.id) {
				return this.commanders [i];
			}
		}

		return null;
	}

	public bool ResEnough(BaseAsset cost)
	{
		// A positive Max in the difference means the cost is not covered, and that same shortage
		// value supplies the dialog's icons.
		BaseAsset shortage = cost - this.baseAsset;
		bool result = shortage.Max <= 0;
		if (!result) {
			Dialog.ShowIconListPane("Not Enough", "not enough:", shortage.GetIconList());
		}
		return result;
	}

	public bool ObjEnough(List<DSObject> objs)
	{
		bool result = true;

		List<DialogIconListPane.IconObj> iconList = new List<DialogIconListPane.IconObj>();

		for (int i = 0; i < objs.Count; i++) {
			DSObject obj = objs [i];
			int count = dscore.DatabaseMgr.GetObjectNum (obj.id);
			if (count < obj.num) {
				result = false;
				// Shows only the missing amount; needing 5 while holding 2 gives "x3".
				iconList.Add (new DialogIconListPane.IconObj (SpriteMgr.GetObjectSprite (obj.id), "x" + (obj.num - count), obj._name));
			}
		}
			
		if (!result) {
			Dialog.ShowIconListPane("Not enough", "not enough:", iconList);
			return false;
		}

		return result;
	}

	public void ExpendObj(List<DSObject> objs)
	{
		for (int i = 0; i < objs.Count; i++) {
			DSObject obj = objs [i];
			// Deducts by adding a negative count, and availability is not checked here, so
			// ObjEnough is the check to run first.
			dscore.DatabaseMgr.AddObject (obj.id, -obj.num);
			Debug.Log ("Cost Object：" + obj._name + " x" + obj.num);
		}
	}

	public DSObject GetObject(int id)
	{
		for (int i = 0; i < this.objectList.Count; i++) {
			if (this.objectList [i].id == id) {
				return this.objectList [i];
			}
		}

		return null;
	}

	public void Expend(BaseAsset cost)
	{
		dscore.DatabaseMgr.ExpendBaseAsset(cost);
		// Reloads both assets so that baseAsset reflects the deduction for later ResEnough checks.
		this.RefreshAsset ();
		Debug.Log ("Cost resources:" + cost);
	}

	public void LoadOfflineGrow()
	{
		dscore.Account account = GameController.core.account;

		long offlineSeconds = dscore.Time.time - account.clearTime;
		// Pays one twenty-fourth of growAsset per whole hour offline, and partial hours pay
		// nothing here; 7500 seconds counts as 2 hours.
		BaseAsset offlineOutput = this.growAsset / 24 * (int)(offlineSeconds / 60 / 60);
		Debug.Log ("离线时间 " + offlineSeconds + ", 产出收益 " + offlineOutput.ToDescription (true));

		dscore.DatabaseMgr.AddBaseAsset (offlineOutput);
	
		// With 7500 seconds the leftover is 300, so clearTime moves back to now minus 300 and
		// those seconds count toward the next hour. nextClearTime becomes 3600 - 300 = 3300
		// seconds away, which is then turned into an absolute realtimeSinceStartup deadline.
		this.nextClearTime = offlineSeconds % 3600;
		account.clearTime = dscore.Time.time - this.nextClearTime;
		this.nextClearTime = 3600 - this.nextClearTime;
		Debug.Log ("left clearing time: " + new TimeSpan (0, 0, (int)this.nextClearTime));
		this.nextClearTime = (long)Time.realtimeSinceStartup + this.nextClearTime;
	}
}
