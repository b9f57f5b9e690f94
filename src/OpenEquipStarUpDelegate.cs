/*
 * Pops up UIEquipUPUPUP from the Global bundle, handing it the equipData of the
 * UIEquipDetailController on uiRoot; the event goes to the root object of the current scene.
 */
using System;

using com.message.thrift.global;
using com.message.thrift.city;
using com.model.thrift.game;

using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.UI;

public class OpenEquipStarUpDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;
	
	public OpenEquipStarUpDelegate()
	{
	}
	
	public void onClick(UnityEngine.GameObject obj)
	{
		UIEquipDetailController ctl = uiRoot.GetComponent<UIEquipDetailController>();
		
		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIEquipUPUPUP");
		evt.Param.Add("bundleName", "Global");
		
		// The parameter is the equipment object itself, not a dictionary wrapping it.
		evt.Param.Add("param", ctl.equipData);
		
		EventManager.Instance.pushEvent(evt, gameObj);
	}
}
