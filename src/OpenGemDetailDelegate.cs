/*
 * Pops up UIBackpackDetail-1 from the Global bundle for the gem shown by the UIBackItemController
 * on uiRoot. It looks up the gem's spec by RefId and passes it with the reason "bag" in a
 * dictionary, sending the event to the current scene's root object.
 */
using System;
using System.Collections.Generic;

using com.message.thrift.global;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;

using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.UI;

public class OpenGemDetailDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;

	public OpenGemDetailDelegate()
	{
	}
	
	public void onClick(UnityEngine.GameObject obj)
	{
		UIBackItemController ctlr = uiRoot.GetComponent<UIBackItemController>();
		// An empty slot, where ItemData is null, ends the click before any lookup or event.
		if(ctlr.ItemData == null)
			return;
		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIBackpackDetail-1");
		evt.Param.Add("bundleName", "Global");
		
		DGem gem = ctlr.ItemData as DGem;
		IGem gemInfo = FennoDexApplication.getSpecItem<IGem>(gem.RefId);

		Dictionary<string,Object> param = new Dictionary<string, object>();
		param.Add("spec", gemInfo);
		param.Add("reason","bag");
		evt.Param.Add("param", param);
		
		EventManager.Instance.pushEvent(evt, gameObj);
	}
}
