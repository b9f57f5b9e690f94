/*
 * Sends a FINDASSISTLIST social request carrying the friend's Id_I, taken from the
 * UIFriendKingListItemController on uiRoot. handleMessage then pops up UIWorldFriendHeroList from
 * the World bundle with the returned AssistList. The waiting indicator shown on click is hidden in
 * the callback whether or not a list came back.
 */
using System.Collections.Generic;

using UnityEngine;




using FennoDex.Scene;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.Network;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Event;



using com.message.thrift.global;
using com.message.thrift.login;
using com.message.thrift.city;
using com.model.thrift.game;

/// <summary>
/// Asks for the assist heroes of the friend on the king row and shows them in the friend hero
/// list.
/// </summary>
public class OpenFriendAssistDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;
	private DHero friendHeroData;

	public OpenFriendAssistDelegate(){}

	public void onClick(UnityEngine.GameObject obj)
	{
		UIFriendKingListItemController ctrl = uiRoot.GetComponent<UIFriendKingListItemController>();
		HttpRequest req = HttpRequest.createInstance(typeof(MSocialOperation));
		req.HandleMessage = new RequestCallback(handleMessage);
		MSocialOperation message = req.RequestData as MSocialOperation;
		message.OpType = MSocialOperationConstants.FINDASSISTLIST;
		// The friend id is read from the controller at click time, so friendDate must already be
		// set when the click happens.
		message.FriendPlayerId = ctrl.friendDate.Id_I;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}

	private void handleMessage(IRequest req)
	{
		MSocialOperation io = MessageUtil.getResponseData(req) as MSocialOperation;
		List<DHero> li = io.AssistList;
		// A null AssistList skips the pop-up entirely; an empty list is still passed on.
		if(li != null){
			UIFriendKingListItemController ctrl = uiRoot.GetComponent<UIFriendKingListItemController>();
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIWorldFriendHeroList");
		evt.Param.Add("bundleName", "World");
		evt.Param.Add("param",li);
		
		EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
		}
		UIManager.waiting.hide();
	}
}
