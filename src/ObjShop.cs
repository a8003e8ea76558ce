/*
 * Keeps the purchasable object list for a shop, stored in the database as a string of id,num
 * pairs. Init loads the shop row, and an activated shop either parses its saved list or builds a
 * new random one, which RefreshList saves right away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjShop
{
	public int id;
	public bool activate;
	public DateTime lastRefreshTime;
	public string objListStr;
	public List<DSObject> ObjList = new List<DSObject>();
	public int ObjListNum = 20;
	public int activateCost;
	public int refreshCost_gold = 100;

	public ObjShop()
	{
		
	}

	public void Init()
	{
		dscore.DatabaseMgr.GetObjShopInfo (this);

		// check refetch
		if (!this.activate) {
			return;
		}

		// An empty saved list means no list exists yet.
		if (this.objListStr == string.Empty || this.objListStr == null) {
			this.RefreshList ();
		} else {
			this.InitList (this.objListStr);
		}
	}

	private void InitList(string listContent)
	{
		// Save writes "id,num:" for each item with a trailing colon, so "5,20:7,20:" splits into
		// two entries and the empty tail is dropped.
		string[] objItemsStr = listContent.Split(new char[]{ ':' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < objItemsStr.Length; i++) {
			string[] item = objItemsStr[i].Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries);
			int objID = int.Parse(item[0]);
			DSObject sample = GameController.core.gameResources.GetObject (objID);
			DSObject obj = new DSObject (sample);
			obj.num = int.Parse (item [1]);
			this.ObjList.Add (obj);
		}
	}

	public void RefreshList(bool free = false)
	{
		this.ObjList.Clear ();

		for (int i = 0; i < ObjListNum; i++) {
			// Random.Range with ints excludes the upper bound, so every catalog index can come up,
			// and the same object can appear more than once.
			int objIndex = UnityEngine.Random.Range (0, GameController.core.gameResources.objectList.Count);
			DSObject obj = new DSObject (GameController.core.gameResources.objectList [objIndex]);
			obj.num = 20;
			this.ObjList.Add (obj);
		}

		// Only a free refresh resets lastRefreshTime.
		if (free) {
			this.lastRefreshTime = DateTime.Now;
		}

		this.Save ();
	}

	public void Save() 
	{
		string refreshTime = this.lastRefreshTime.ToString ();

		this.objListStr = string.Empty;
		for (int i = 0; i < this.ObjList.Count; i++) {
			this.objListStr += this.ObjList [i].id + "," + this.ObjList [i].num + ":";
		}

		dscore.DatabaseMgr.SaveObjShopInfo (this.id, refreshTime, this.objListStr);
	}
}
