/*
 * Handles the lose screen's button by returning to the scene the lost battle came from. The three
 * PVE battle types switch scenes at once through an event. An arena loss first reports the loss to
 * the server, and its reply stores the player's arena data and switches to the home scene. All
 * open UI is popped after the switch.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using LitJson;
using FennoDex.Util;
using FennoDex.UI;

public class LoseToWorldDelegate : UIDelegate {

	public override void onClick(GameObject obj){
		GameObject battleRoot = FennoDexApplication.Instance.Variables ["BattleRoot"] as GameObject;
		BattleController battleCtrl = battleRoot.GetComponent<BattleController> ();
		// The battle type is read from the BattleController on the object stored as "BattleRoot".
		switch(battleCtrl.battleType){
		case BattleType.BT_PVE_WORLD:
			GameEvent evt = LuaUtil.createGameEvent ("Game.SwitchScene");
			evt.Param.Add ("sceneName", "World");
			EventManager.Instance.pushEvent (evt, FennoDexApplication.Instance.gameObject);
			break;
		case BattleType.BT_PVE_SKY:
			GameEvent evtSky = LuaUtil.createGameEvent ("Game.SwitchScene");
			evtSky.Param.Add ("sceneName", "Sky");
			EventManager.Instance.pushEvent (evtSky, FennoDexApplication.Instance.gameObject);
			break;
		case BattleType.BT_PVE_KING:
			GameEvent evtKing = LuaUtil.createGameEvent ("Game.SwitchScene");
			evtKing.Param.Add ("sceneName", "KingScene");
			EventManager.Instance.pushEvent (evtKing, FennoDexApplication.Instance.gameObject);
			break;
		case BattleType.BT_PVP_ARENA:
			HttpRequest arenaReq = HttpRequest.createInstance(typeof(com.message.thrift.city.MArenaOperation));
			arenaReq.HandleMessage = this.handleHttpMessage;
			com.message.thrift.city.MArenaOperation arenaMsg = arenaReq.RequestData as com.message.thrift.city.MArenaOperation;
			// The enemy's arena data from Variables is sent with the LOSE operation.
			arenaMsg.OpType = com.message.thrift.city.MArenaOperationConstants.LOSE;
			DArena ArenaPlayer = FennoDexApplication.Instance.Variables["enemyArena"] as DArena;
			arenaMsg.ReArena = ArenaPlayer;
			HttpTransport.Instance.post(arenaReq);
			UIManager.waiting.show();
			break;
		default:
			break;
		}
		// Runs for every battle type, including arena, where the UI is popped right after posting
		// and before the reply arrives.
		UIManager.Instance.popAllUI ();
	}

	private void handleHttpMessage(IRequest req)
	{
		com.message.thrift.city.MArenaOperation msg = MessageUtil.getResponseData(req)as com.message.thrift.city.MArenaOperation;

		if (msg.ReArena != null)
		{
			// The stored arena data is replaced only when the reply carries new data.
			FennoDexApplication.Instance.Variables["selfArena"] = msg.ReArena;
		}
		GameEvent evt = LuaUtil.createGameEvent ("Game.SwitchScene");
		evt.Param.Add ("sceneName", "Home");
		EventManager.Instance.pushEvent (evt, FennoDexApplication.Instance.gameObject);

		K0Util.instance.checkMessageExtension (msg);
		UIManager.waiting.hide();
	}
}
