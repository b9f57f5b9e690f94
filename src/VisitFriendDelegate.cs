/*
 * Visits a friend's home when clicked. It requests the friend's city with GET_INFO and, on reply,
 * stores the friend's profile, city, buildings, dungeons, heroes and kingdom in the shared
 * Variables under "F-" keys. It then switches the main UI into friend mode, pauses the home root's
 * ActionProcessor and raises a "Game.SwitchScene" event to reload "Home".
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Network.Http;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Action;
using FennoDex.Delegate;

public class VisitFriendDelegate : UIDelegate {
	
	string friendId;
	public UIFriendInfoController friendInfoCtrl;
	public void onClick (GameObject obj)
	{
        friendId = friendInfoCtrl.friendData.Id_I;

		HttpRequest request = HttpRequest.createInstance (typeof(MCityOperation));
		request.HandleMessage = handleMessage;
		
		MCityOperation data = request.RequestData as MCityOperation;
		data.OpType = MCityOperationConstants.GET_INFO;
		data.Id = friendId;
		
		HttpTransport.Instance.post (request);
		UIManager.waiting.show ();
	}
	
	void handleMessage (IRequest req)
	{
		MCityOperation rev = MessageUtil.getResponseData (req) as MCityOperation;
        // Without a city in the reply nothing changes, and the waiting indicator is hidden.
        if (rev.ResCity == null)
        {
            UIManager.waiting.hide ();
            return;
        }
		// The flag is set before the UIs are closed and the scene switch, so code running during
		// the switch can see it.
		FennoDexApplication.Instance.Variables["isFriendHome"] = true;
		UIManager.Instance.popAllUI();

        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;        
        DCity currentCity = FennoDexApplication.Instance.Variables["DCity"] as DCity;

		// The friend's data goes under "F-" keys, so the player's own "DPlayerProfile" and "DCity"
		// entries stay in place.
		FennoDexApplication.Instance.Variables ["F-DPlayerProfile"] = rev.ResPlayerProfile;
		FennoDexApplication.Instance.Variables ["F-DCity"] = rev.ResCity;
		K0Util.instance.updatePlayerDataList ("F-BuildingList", rev.ResBuildingList);
		K0Util.instance.updatePlayerDataList ("F-DungeonList", rev.ResDungeonList);
		K0Util.instance.updatePlayerDataList ("F-HeroList", rev.ResHeroList);
		FennoDexApplication.Instance.Variables ["F-DKingdom"] = rev.ResKingdom;
		if (rev.HaveBoxDungeonLayer != null)
		{
			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "haveBoxDungeonLayer", rev.HaveBoxDungeonLayer);
		}
		
		// Counts the friend's dungeons whose State is 4.
		int count = 0;
		foreach (DDungeon d in rev.ResDungeonList)
		{
            if (d.State == 4)
			{
				count++;
			}
		}

        if (playerProfile.DungeonTaskNum < 5)
		{
			// The int overload excludes the upper bound, so with count 3 the layer is 1, 2 or 3.
			int layer = Random.Range(1, count + 1);

			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "DungeonTaskLayer", layer);
		}
		
		// The main UI hides its left-bottom panel, shows the back control and refreshes resources
		// from the friend's profile.
		UIMainController.Instance.isFriend = true;
		UIMainController.Instance.leftBottom.SetActive(false);
		UIMainController.Instance.back.SetActive(true);
		UIMainController.Instance.playerProfileData = rev.ResPlayerProfile;
		UIMainController.Instance.updateRes ();
        GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        ActionProcessor actionProcessor = homeRoot.GetComponent<ActionProcessor>();
        // The home root's action processing is paused before the scene switch event is run.
        actionProcessor.pause();

        GameEvent loadSceneEvent = LuaUtil.createGameEvent("Game.SwitchScene");

        loadSceneEvent.Param.Add("sceneName", "Home");

        // pushEventAndExcute is called on the application object, and the indicator is hidden only
        // after it returns.
        EventManager.Instance.pushEventAndExcute(loadSceneEvent, FennoDexApplication.Instance.gameObject);

		UIManager.waiting.hide ();
	}
}
