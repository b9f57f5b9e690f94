/*
 * Asks the server for the sign-in state with a MAX_DAY request, then pops up UISignInReward from
 * the Home bundle. The callback copies MaxDay, SignInDay and SignInMonth out of the reply, lets
 * K0Util check the message extension, and hides the waiting indicator shown by onClick. It then
 * sends the three numbers to the pop-up in a dictionary, pushing the event to the current scene's
 * root object.
 */
using System;
using System.Collections.Generic;

using com.message.thrift.city;
using com.message.thrift.global;

using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.UI;

public class OpenEveryDaySignInDelegate : UIDelegate
{
	public OpenEveryDaySignInDelegate()
	{
	}
	
	public void onClick(UnityEngine.GameObject obj)
	{
		HttpRequest req = HttpRequest.createInstance(typeof(MEveryDaySignInOperation));
		req.HandleMessage = new RequestCallback(handleHttpMessage);
		MEveryDaySignInOperation io = req.RequestData as MEveryDaySignInOperation;
		io.OpType = MEveryDaySignInOperationConstants.MAX_DAY;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}
	
	private void handleHttpMessage(IRequest req)
	{
		MEveryDaySignInOperation io = MessageUtil.getResponseData(req) as MEveryDaySignInOperation;
		int maxDay = io.MaxDay;
		int signInDay = io.SignInDay;
		int signInMonth = io.SignInMonth;
		K0Util.instance.checkMessageExtension(io);

		UIManager.waiting.hide();
		
		string scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UISignInReward");
		evt.Param.Add("bundleName", "Home");
		
		// The three values are boxed as ints in this dictionary under the keys maxDay, signInDay
		// and signInMonth.
		Dictionary<String,Object> param = new Dictionary<string, object>();
		param.Add("maxDay",maxDay);
		param.Add("signInDay",signInDay);
		param.Add("signInMonth",signInMonth);
		evt.Param.Add("param", param);
		
		EventManager.Instance.pushEvent(evt, gameObj);
	}
}
