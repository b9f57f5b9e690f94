/*
 * Opens UIHeroSmeltList from the Global bundle while in the Home scene, passing the openType of
 * the controller reached through rootCtrl's own rootCtrl; in any other scene nothing happens.
 */
using System;
using System.Collections.Generic;


using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;

using com.message.thrift.global;
using com.message.thrift.city;
using com.model.thrift.game;

public class OpenHeroSmeltListDelegate : UIDelegate
{
	public UIHeroSmeltItemController rootCtrl;
	public OpenHeroSmeltListDelegate()
	{
	}
	
	public void onClick(UnityEngine.GameObject obj)
	{
		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		Dictionary<String, Object> param = new Dictionary<String, Object>();
		if(scene == "Home")
		{
			UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables["HomeRoot"] as UnityEngine.GameObject;
			GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
			
	
			evt.Param.Add("uiName", "UIHeroSmeltList");
			evt.Param.Add("bundleName", "Global");
			// Both rootCtrl links must be set before a click, since the value is read through two
			// levels.
			evt.Param.Add("param",rootCtrl.rootCtrl.openType);
			EventManager.Instance.pushEvent(evt, gameObj);
		}
	}
}
