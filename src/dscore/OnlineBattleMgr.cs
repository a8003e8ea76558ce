/*
 * Relays online-battle traffic between the game and the KBEngine server. Requests raised as
 * EventModule in-events (search, cancel, map loaded, chat message, leave) become KBEngine fireIn
 * calls with a "req" prefix, and the server's out-events are passed back to listeners through
 * EventModule.fireOut. init must run before any of these events are used, and onDestroy removes
 * all three kinds of registration.
 */
using UnityEngine;

namespace dscore
{
	public class OnlineBattleMgr
	{
		public OnlineBattleMgr()
		{
		}

		public void init()
		{
			EventModule.registerIn("sendMsg", this, "sendMsg");
			EventModule.registerIn("searchGame", this, "searchGame");
			EventModule.registerIn("cancelSearchGame", this, "cancelSearchGame");
			EventModule.registerIn("gameMapLoaded", this, "gameMapLoaded");
			EventModule.registerIn("leaveGame", this, "leaveGame");

			KBEngine.Event.registerOut("onSearchGameResult", this, "onSearchGameResult");
			KBEngine.Event.registerOut("onBattleReady", this, "onBattleReady");
			KBEngine.Event.registerOut("onReceiveMsg", this, "onReceiveMsg");
			KBEngine.Event.registerOut("onLeaveGame", this, "onLeaveGame");
		}

		public void searchGame(string userId)
		{
			KBEngine.Event.fireIn("reqSearchGame", userId);
		}

		public void cancelSearchGame()
		{
			KBEngine.Event.fireIn("reqCancelSearchGame");
		}

		public void gameMapLoaded()
		{
			KBEngine.Event.fireIn("reqOnGameMapLoaded");
		}

		public void sendMsg(string msg)
		{
			Debug.Log("req send msg " + msg);
			KBEngine.Event.fireIn("reqSendMsg", msg);
		}

		public void leaveGame()
		{
			KBEngine.Event.fireIn("reqLeaveGame");
		}

		public void onSearchGameResult(byte retcode, string data)
		{
			Debug.Log("on search game result " + retcode + " -> " + data);
			// Unlike the other relays, this one renames the event to searchGameResult, so
			// listeners must subscribe to that name.
			EventModule.fireOut("searchGameResult", retcode, data);
		}

		public void onBattleReady()
		{
			Debug.Log("on battle ready");
			EventModule.fireOut("onBattleReady");
		}

		public void onReceiveMsg(string msg)
		{
			EventModule.fireOut("onReceiveMsg", msg);
		}

		public void onLeaveGame()
		{
			EventModule.fireOut("onLeaveGame");
		}

		public void onDestroy()
		{
			EventModule.deregisterIn(this);
			EventModule.deregisterOut(this);
			KBEngine.Event.deregisterOut(this);
		}
	}
}
