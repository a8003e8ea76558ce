/*
 * The game's own client entity on the arena server. The client plugin creates it when the login
 * reaches the server; it reports the login, takes OnlineBattleMgr's requests to the server and
 * fires the server's answers back. A player who leaves the room reaches the other player as a
 * Quit room message.
 */
namespace KBEngine
{

public class Account : Entity
{
	public override void __init__()
	{
		Event.registerIn("reqSearchGame", this, "reqSearchGame");
		Event.registerIn("reqCancelSearchGame", this, "reqCancelSearchGame");
		Event.registerIn("reqOnGameMapLoaded", this, "reqOnGameMapLoaded");
		Event.registerIn("reqSendMsg", this, "reqSendMsg");
		Event.registerIn("reqLeaveGame", this, "reqLeaveGame");
		Event.fireOut("onLoginSuccessfully", KBEngineApp.app.entity_uuid, id, this);
	}

	public void reqSearchGame(string userId)
	{
		baseCall("reqSearchGame", userId);
	}

	public void reqCancelSearchGame()
	{
		baseCall("reqCancelSearchGame");
	}

	public void reqOnGameMapLoaded()
	{
		baseCall("reqOnGameMapLoaded");
	}

	public void reqSendMsg(string msg)
	{
		baseCall("reqSendMsg", msg);
	}

	public void reqLeaveGame()
	{
		baseCall("reqLeaveGame");
	}

	public void onSearchGameResult(byte retcode, string data)
	{
		Event.fireOut("onSearchGameResult", retcode, data);
	}

	public void onBattleReady()
	{
		Event.fireOut("onBattleReady");
	}

	public void onReceiveMsg(string msg)
	{
		Event.fireOut("onReceiveMsg", msg);
	}

	public void onLeaveGame()
	{
		Event.fireOut("onLeaveGame");
	}

	public void onPlayerQuit(string userId)
	{
		Event.fireOut("onReceiveMsg", new BattleMessage { netId = userId, id = Battlemsg_ID.Quit }.ToString());
	}
}
}
