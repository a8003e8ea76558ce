/*
 * Handles login for the local player by keeping a generated user id and password, checking or
 * creating an account row in the local PlayerData database, and then starting the KBEngine server
 * login and platform sign-in. The login and createAccount requests arrive through EventModule, and
 * server results arrive as KBEngine out events. login falls back to createAccount when no matching
 * local row exists, and both paths end in loginToServer. The gameServerResponded flag lets only
 * the first server outcome, whether failure, success or lost connection, reach onLoginResponse.
 */
using System;
using System.Text;
using System.Collections.Generic;
using KBEngine;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace dscore
{
	public class LoginMgr
	{
		public Account account;
		private StoredUserIdPassworld storedCredentials;
		
		private bool gameServerResponded = false;
		private bool googleResponded = false;
		private bool faceBookResponded = false;
		
		public bool serverConnected = false;
		
		public LoginMgr()
		{
		}

		public void Init()
		{
			// Each registration names its handler method by string, so a renamed method needs its
			// string updated as well.
			EventModule.registerIn("login", this, "login");
			EventModule.registerIn("createAccount", this, "createAccount");
			KBEngine.Event.registerOut("onLoginFailed", this, "onLoginFailed");
			KBEngine.Event.registerOut("onLoginSuccessfully", this, "onLoginSuccessfully");
			KBEngine.Event.registerOut("onConnectionState", this, "onConnectionState");
			KBEngine.Event.registerOut("onDisconnected", this, "onDisconnected");
			KBEngine.Event.registerOut("onKicked", this, "onKicked");

			storedCredentials = new StoredUserIdPassworld();
			// Credentials live in row 1; when that row has no userId, fresh values are generated
			// and dbid is set to 0 before writing.
			storedCredentials.dbid = 1;
			storedCredentials.loadFromDB();
			if(string.IsNullOrEmpty(storedCredentials.userId))
			{
				storedCredentials.dbid = 0;
				// The Guid format "N" gives 32 hex digits without hyphens.
				storedCredentials.userId = System.Guid.NewGuid().ToString("N");
				storedCredentials.password = System.Guid.NewGuid().ToString("N");
				storedCredentials.writeToDB();
			}
			// This is set before any loginToServer call, since Social.localUser.Authenticate uses
			// the active platform.
			Social.Active = new UnityEngine.SocialPlatforms.GPGSocial();
		}

		#region login and regist account

		public void login(string userID, string password)
		{
			// firstly check from local database

			if (this.account == null) {
				DatabaseMgr.open ("PlayerData");

				bool failed = false;

				// A missing table counts as a failed match, which leads to account creation below.
				if (!DatabaseMgr.hasTable ("tbl_Account")) {
					failed = true;
				} else {
					Dictionary<string,object> conds = new Dictionary<string, object> ();
					conds.Add ("v_userId", userID);
					conds.Add ("v_password", password);
					List<Dictionary<string,object>> acc = DatabaseMgr.queryTable ("tbl_Account", conds);
					if (acc.Count > 0) {
						this.account = (Account)GameController.core.createEntity ("Account", 0L);
						this.account.loadFromDict (acc [0]);
						this.loginToServer (userID, password);
					} else {
						failed = true;	// no account with that combination of user id and password
					}
				}

				DatabaseMgr.close ();

				if (failed) {
					Debug.LogError("login failed,incorrect account or password.");
					// A wrong password for an existing userId also ends up here, and createAccount
					// then reports code 1 because that userId is already taken.
					this.createAccount (userID, password);
				}
			} else {
				// An account already in memory skips the local lookup and goes straight to the
				// server login.
				this.loginToServer (userID, password);
			}
		}

		public void createAccount(string userId, string password)
		{
			DatabaseMgr.open ("PlayerData");

			bool failed = false;

			if (DatabaseMgr.hasTable ("tbl_Account")) {
				Dictionary<string,object> conds = new Dictionary<string, object> ();
				conds.Add ("v_userId", userId);
				List<Dictionary<string,object>> acc = DatabaseMgr.queryTable ("tbl_Account", conds);
				// Only the userId is matched, so any existing row with that id blocks creation.
				if (acc.Count > 0) {
					failed = true;
				}
			}

			DatabaseMgr.close ();

			if (failed) {
				EventModule.fireOut ("onCreateAccount", 1);
			} else {
				this.account = (Account)GameController.core.createEntity ("Account", 0L);
				this.account.userId = userId;
				this.account.password = password;
				this.account.regtime = dscore.Time.time;
				this.account.lasttime = dscore.Time.time;
				this.account.clearTime = dscore.Time.time;
				this.account.level = 1;
				// Level 1 gives an expMax of 90.
				this.account.expMax = 90 * this.account.level;

				this.account.writeToDB ();

				EventModule.fireOut ("onCreateAccount", 0);
				this.loginToServer (userId, password);
			}
		}

		public void loginToServer(string userName, string password)
		{
			Debug.Log("login to server...");
			// The server login is fired asynchronously, but onLogin with code 0 goes out right
			// away, before any server answer; a failure shows only in the logs through
			// onLoginFailed.
			KBEngine.Event.fireIn("login", userName, password, Encoding.ASCII.GetBytes("dscore"));
			Social.localUser.Authenticate(OnAuthCB);
			EventModule.fireOut ("onLogin", 0, account);
			EventModule.fireIn ("analyticsLogin", userName);
		}

		#endregion

		#region google account

		public void OnAuthCB(bool result)
		{
			Debug.Log("GPGUI: Got Login Response: " + result);			
		}

		#endregion

		#region kbengine account

		/// 登录失败
		public void onLoginFailed(ushort failedcode)
		{
			// For code 20 the log also appends serverdatas() decoded as ASCII.
			if (failedcode == 20)
			{
				Debug.Log("login failed. err = " + KBEngineApp.app.serverErr(failedcode) + "." + 
					Encoding.ASCII.GetString(KBEngineApp.app.serverdatas()));
			}
			else
			{
				Debug.Log("login failed. err = " + KBEngineApp.app.serverErr(failedcode));
			}
			
			// gameServerResponded is never reset in this class, so only the first outcome calls
			// onLoginResponse.
			if(!gameServerResponded)
			{
				gameServerResponded = true;
				onLoginResponse();
			}
		}

		/// 登录成功
		public void onLoginSuccessfully(ulong rndUUID, int eid, KBEngine.Account accountEntity)
		{
			Debug.Log("login to game server successfully.");

			if(!gameServerResponded)
			{
				gameServerResponded = true;
				onLoginResponse();
			}

			// serverConnected is set on every success, even when a response was already recorded,
			// and onKicked or onDisconnected clears it.
			serverConnected = true;
		}
		
		/// 与服务端连接失败
		public void onConnectionState(bool success)
		{
			if(!success)
			{
				if(!gameServerResponded)
				{
					gameServerResponded = true;
					onLoginResponse();
				}
			}
		}
		
		/// 被服务器踢出
		public void onKicked()
		{
			Debug.Log("on kicked");
			serverConnected = false;
		}
		
		/// 与服务器断开
		public void onDisconnected()
		{
			Debug.Log("on disconnected");
			serverConnected = false;
		}

		/// 当这个管理器销毁时
		public void onDestroy()
		{
			// Writes the stored credentials back to the database on teardown.
			storedCredentials.writeToDB();
		}
		
		/// 获取存储的userId
		public string getStoredUserId()
		{
			return storedCredentials.userId;
		}

		/// 获取存储的password
		public string getStoredPassword()
		{
			return storedCredentials.password;
		}

		/// 当登录服务器返回
		public void onLoginResponse()
		{
			if(gameServerResponded && googleResponded)
			{

			}
		}

		#endregion

		private void onGameEvent(int result_code, string eventName, string data)
		{
			GUIDebug.Log(eventName + "-----------" + data);
		}
	}

	public class StoredUserIdPassworld : Base
	{
		public string userId = string.Empty;
		public string password = string.Empty;
	}
}
