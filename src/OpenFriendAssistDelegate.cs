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
/// Meant to show a friend's assist heroes; onClick does nothing, so handleMessage runs only if
/// something else registers it.
/// </summary>
public class OpenFriendAssistDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;
	private DHero friendHeroData;

	public OpenFriendAssistDelegate(){}

	public void onClick(UnityEngine.GameObject obj)
	{
	}

	private void handleMessage(IRequest req)
	{
		MSocialOperation io = MessageUtil.getResponseData(req) as MSocialOperation;
		List<DHero> li = io.AssistList;
		// With a null assist list no popup opens, but the waiting indicator is still hidden.
		if(li != null){
			UIFriendKingListItemController ctrl = uiRoot.GetComponent<UIFriendKingListItemController>();
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIWorldFriendHeroList");
		evt.Param.Add("bundleName", "World");
		evt.Param.Add("param",li);
		
		EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
		}
		// Runs on both branches, so the waiting indicator is always cleared.
		UIManager.waiting.hide();
	}
}
