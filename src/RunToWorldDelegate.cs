/*
 * Handles running away from a battle. If the boss battle UI was paused, it resumes time; then it
 * chooses a return scene from the battle type and pushes Game.SwitchScene. If a friend's hero was
 * borrowed for the team, it posts a social request to change that assist state. It uses
 * BattleRoot, DPlayerProfile and team_friend from the shared Variables. It pops all UI at the end
 * of the click, and handleMessage later hides the waiting indicator that this click shows.
 */
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using com.model.thrift.game;
using K0.Native;

public class RunToWorldDelegate : UIDelegate {
	public GameObject uiRoot = null;
	
	public void onClick(GameObject obj) {
		UIBattleBossController root = uiRoot.GetComponent<UIBattleBossController>();
		// The time scale is reset to 1 and one UI is popped only when the boss controller reports
		// paused; an unpaused battle skips both steps.
		if (root.bcCtrl.paused) {
			Time.timeScale = 1.0f;
				
			UIManager.Instance.popUI(1, false);
		}
		
		GameObject battleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
		BattleController battleCtrl = battleRoot.GetComponent<BattleController>() ;
		
		// World battles also log a failure with the level id and "run_away". Sky goes to Sky, King
		// to Home and Arena to PvpScene; any other battle type switches no scene.
		if (battleCtrl.battleType == BattleType.BT_PVE_WORLD) {
			BattlePVEWorldController battleController = battleCtrl as BattlePVEWorldController;
			GameDataStatistics.onFailed(battleController.levelSpec.Id, "run_away");
			GameEvent switchEvent = LuaUtil.createGameEvent("Game.SwitchScene");
			switchEvent.Param.Add("sceneName", "World");
			EventManager.Instance.pushEvent(switchEvent, FennoDexApplication.Instance.gameObject);
		} else if (battleCtrl.battleType == BattleType.BT_PVE_SKY) {
			GameEvent switchEvent = LuaUtil.createGameEvent("Game.SwitchScene");
			switchEvent.Param.Add("sceneName", "Sky");
			EventManager.Instance.pushEvent(switchEvent, FennoDexApplication.Instance.gameObject);
		} else if(battleCtrl.battleType == BattleType.BT_PVE_KING){
			GameEvent switchEvent = LuaUtil.createGameEvent("Game.SwitchScene");
			switchEvent.Param.Add("sceneName", "Home");
			EventManager.Instance.pushEvent(switchEvent, FennoDexApplication.Instance.gameObject);
		} else if (battleCtrl.battleType == BattleType.BT_PVP_ARENA) {
			GameEvent switchEvent = LuaUtil.createGameEvent("Game.SwitchScene");
			switchEvent.Param.Add("sceneName", "PvpScene");
			EventManager.Instance.pushEvent(switchEvent, FennoDexApplication.Instance.gameObject);
		}
		
		if(FennoDexApplication.Instance.Variables.ContainsKey("team_friend")){
			Dictionary<string,DHero> team_friend_tmp = FennoDexApplication.Instance.Variables["team_friend"] as Dictionary<string, DHero>;
			DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			DHero friendHero;
			// The request is posted only when the dictionary holds a "friend" entry, but
			// team_friend is removed either way.
			if(team_friend_tmp.TryGetValue("friend",out friendHero)){
				HttpRequest request = HttpRequest.createInstance(typeof(MSocialOperation));
				request.HandleMessage = handleMessage;
				MSocialOperation mSocial = request.RequestData as MSocialOperation;
				mSocial.OpType = MSocialOperationConstants.ASSIST_CHANGE_STATE;								
				mSocial.PlayerId = player.Id_I;	
				mSocial.FriendPlayerId = friendHero.OwnerId_K;				
				HttpTransport.Instance.post(request);
				UIManager.waiting.show ();
			}
			FennoDexApplication.Instance.Variables.Remove("team_friend");
		}			

		UIManager.Instance.popAllUI();
	}
	/// <summary>
	/// The friend list is updated only when the reply carries a friend; the waiting indicator is
	/// hidden in every case.
	/// </summary>
	private void handleMessage(IRequest req) {
		MSocialOperation mSocial = MessageUtil.getResponseData(req) as MSocialOperation;
		DFriend friend=mSocial.Friend;
		K0Util.instance.checkMessageExtension(mSocial);
		if(friend!=null){
			K0Util.instance.updatePlayerData("FriendList", friend);
		}				
		UIManager.waiting.hide ();		
	}
}
