/*
 * Looks up a guild by the typed name. A null or empty name raises a COMMON_ERROR event at once;
 * otherwise a FIND_GUILD operation is posted and the waiting indicator shown. The response either
 * raises a no-guild error or opens the UIGuild screen with the found guild.
 */
using System;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network;
using FennoDex.Network.Http;
using com.model.thrift.game;
using com.message.thrift.city;
using NHttp = FennoDex.Network.Http;

public class SearchGuildDelegate : UIDelegate{
	
	public UIInput guildName;
	
	public void onClick(GameObject obj){
		
		// This returns before any request is made, so the waiting indicator is never shown for an
		// empty name.
		if (guildName.value == null || guildName.value.Equals(string.Empty)) {
			GameEvent ge = LuaUtil.createGameEvent(FrameworkEventType.COMMON_ERROR);
			ge.Param.Add("message", "ui.confirm.error.noGuildName");
			EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
			return;
		}
		
		NHttp.Request.HttpRequest http = NHttp.Request.HttpRequest.createInstance(typeof(MGuildOperation));
		http.HandleMessage = new NHttp.Request.RequestCallback(handleMessage);
		MGuildOperation mGuildRequest = http.RequestData as MGuildOperation;
		mGuildRequest.OpType = MGuildOperationConstants.FIND_GUILD;
		mGuildRequest.GuildName = guildName.value;
		NHttp.HttpTransport.Instance.post(http);
		UIManager.waiting.show();
	}
	
	void handleMessage(NHttp.Request.IRequest req){
		MGuildOperation guildOperationResponse = MessageUtil.getResponseData(req) as MGuildOperation;
		
		// A null Guild means no match. Both branches push their event to the application object,
		// and the indicator is hidden after either one.
		if (guildOperationResponse.Guild == null) {
			GameEvent ge = LuaUtil.createGameEvent(FrameworkEventType.COMMON_ERROR);
			ge.Param.Add("message", "ui.confirm.error.noGuild");
			EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
		} else {
			GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
			ge.Param.Add("uiName", "UIGuild");
			ge.Param.Add("bundleName", "Home");
			// The found guild is passed to the UIGuild screen as its param.
			ge.Param.Add("param", guildOperationResponse.Guild);
			EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
		}
		UIManager.waiting.hide();
	}
}
