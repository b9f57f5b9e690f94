/*
 * Pops up UIEquipReplace from the Global bundle, passing the equipData of the
 * UIEquipDetailController on uiRoot to the current scene's root object.
 */
using System;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.game;
using com.message.thrift.global;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using FennoDex.UI;


public class OpenInfoEquipGiveDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;
	
	public OpenInfoEquipGiveDelegate()
	{
	}
	
	public void onClick(UnityEngine.GameObject obj)
	{
		UIEquipDetailController ctl = uiRoot.GetComponent<UIEquipDetailController>();
		
		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		// The root is found by appending "Root" to current_scene.
		UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIEquipReplace");
		evt.Param.Add("bundleName", "Global");
		
		// The parameter is the equipment object itself, with no wrapping dictionary.
		evt.Param.Add("param", ctl.equipData);
		
		EventManager.Instance.pushEvent(evt, gameObj);
	}
}
