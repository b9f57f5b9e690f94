/*
 * Pops up UIEquipGive from the Global bundle with the equipData of the UIEquipDetailController on
 * uiRoot as its parameter, and sends the event to the current scene's root object.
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


public class OpenEquipGiveDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;

	public OpenEquipGiveDelegate()
	{
	}

	public void onClick(UnityEngine.GameObject obj)
	{
		UIEquipDetailController ctl = uiRoot.GetComponent<UIEquipDetailController>();

		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		// The root is looked up under the scene name followed by "Root", so current_scene must be
		// set and must match a stored root.
		UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIEquipGive");
		evt.Param.Add("bundleName", "Global");
		
		evt.Param.Add("param", ctl.equipData);
		
		EventManager.Instance.pushEvent(evt, gameObj);
	}
}
