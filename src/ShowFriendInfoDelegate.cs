/*
 * Opens the "UIFriendMessage" UI from the "Home" bundle for the friend on the linked row. It
 * pushes a "Game.PopUI" event to the home root, passing the row's DFriend as the parameter.
 */
using UnityEngine;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Event;
using FennoDex.Network.Http;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.Delegate;
using FennoDex.Action;

public class ShowFriendInfoDelegate : UIDelegate {
	public UIFriendListItemController uiRootCtrl;
	public void onClick (GameObject obj)
	{
		GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
		
		GameEvent popUIEvent = LuaUtil.createGameEvent ("Game.PopUI");
		popUIEvent.Param.Add ("uiName", "UIFriendMessage");
		popUIEvent.Param.Add ("bundleName", "Home");
		// The DFriend object itself is passed, not a dictionary.
		popUIEvent.Param.Add ("param", uiRootCtrl.playerData);
		
		EventManager.Instance.pushEvent (popUIEvent, homeRoot);
	}
	
	
}
