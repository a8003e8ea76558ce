using UnityEngine;
using System.Collections.Generic;

public class TalkingDataPluginHelper : MonoBehaviour {
	private TDGAAccount account;
	// Use this for initialization
	void Start () {
		string channel = "android";

#if UNITY_IPHONE
		channel = "iOS";
#elif UNITY_ANDROID
		channel = "android";
#endif

		TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", channel);

		dscore.EventModule.registerIn("analyticsLogin", this, "analyticsLogin");
		dscore.EventModule.registerIn("analyticsSetLevel", this, "analyticsSetLevel");
		dscore.EventModule.registerIn("analyticsReqPurchase", this, "analyticsReqPurchase");
		dscore.EventModule.registerIn("analyticsPurchaseSucceeded", this, "analyticsPurchaseSucceeded");
	}

	public void analyticsLogin(string userID) {
		account = TDGAAccount.SetAccount (userID);	
		account.SetAccountName (GameController.core.account.nickName);
	}

	public void analyticsSetLevel(int level) {
		account.SetLevel (level);
	}

	public void analyticsReqPurchase(string sku, float price) {
		Dictionary<string, object> kv = new Dictionary<string, object>();
		kv.Add("sku", sku);
		kv.Add("USD", price);
		TalkingDataGA.OnEvent("reqPurchase", kv);
	}

	public void analyticsPurchaseSucceeded(string sku, float price) {
		TDGAItem.OnPurchase(sku, 1, price);
	}

	void OnDestroy() {
		TalkingDataGA.OnEnd();		
		dscore.EventModule.deregisterIn(this);
	}
}
