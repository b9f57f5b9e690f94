/*
 * Returns the player to their own home scene: a click asks the server for the player's city info,
 * and the response handler resets shared state and the main UI before firing a scene switch. The
 * player profile must already be in the application's variables under "DPlayerProfile". The
 * waiting overlay shown on click is hidden on both response paths.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Action;

public class BackHomeDelegate : UIDelegate {

	private DPlayerProfile player;
	
	public void onClick(GameObject obj) {
		
		// The profile is read again on each click, so the request carries the current player's id.
		player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		HttpRequest request = HttpRequest.createInstance(typeof(MCityOperation));
		request.HandleMessage = handleMessage;
		MCityOperation message = request.RequestData as MCityOperation;
		message.OpType = MCityOperationConstants.GET_INFO;
		message.Id = player.Id_I;
		HttpTransport.Instance.post(request);
		UIManager.waiting.show();
	}

	private void handleMessage(IRequest req) {
		MCityOperation message = MessageUtil.getResponseData(req) as MCityOperation;

		// If no city comes back, nothing changes and the waiting overlay is hidden.
		if(message.ResCity == null){
			UIManager.waiting.hide();
			return;
		}
		// Leaving a visited home: the friend flag is reset and the F- prefixed entries are removed
		// before the main UI is reconfigured for the player's own home.
		UIManager.Instance.popAllUI();
		FennoDexApplication.Instance.Variables["isFriendHome"] = false;
		FennoDexApplication.Instance.Variables["DungeonList"] = message.ResDungeonList;		
		FennoDexApplication.Instance.Variables.Remove("F-BuildingList");
		FennoDexApplication.Instance.Variables.Remove("F-DPlayerProfile");
		FennoDexApplication.Instance.Variables.Remove("F-HeroList");
		FennoDexApplication.Instance.Variables.Remove("F-DCity");
		FennoDexApplication.Instance.Variables.Remove("F-DungeonList");
		if(FennoDexApplication.Instance.Variables.ContainsKey("haveBoxDungeonLayer")){
			FennoDexApplication.Instance.Variables.Remove ("haveBoxDungeonLayer");
		}
		UIMainController.Instance.playerProfileData = message.ResPlayerProfile;
		UIMainController.Instance.isFriend = false;
		UIMainController.Instance.noTouch.SetActive(false);
		
		UIMainController.Instance.leftBottom.SetActive(true);
		UIMainController.Instance.back.SetActive(false);
		
		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		// The home root's action processor is paused before the Game.SwitchScene event with
		// sceneName "Home" is pushed and executed.
		ActionProcessor ap =  homeRoot.GetComponent<ActionProcessor>();
		ap.pause();
		GameEvent ge = LuaUtil.createGameEvent("Game.SwitchScene");
		ge.Param.Add("sceneName", "Home");
		EventManager.Instance.pushEventAndExcute (ge, FennoDexApplication.Instance.gameObject);
		UIManager.waiting.hide();
	}
}
