/*
 * Pops up UIBackpackDetail-3 from the Global bundle for the equipment shown by the
 * UIEquipIconController on uiRoot, passing its equipData with the reason "equipUp" and the
 * controller's three isCan flags. The event goes to the current scene's root object, found by
 * appending "Root" to the current_scene variable.
 */
using System;
using System.Collections.Generic;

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

public class OpenEquipDetailOnQhDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;
	
	public OpenEquipDetailOnQhDelegate()
	{
	}
	
	public void onClick(UnityEngine.GameObject obj)
	{
		UIEquipIconController data = uiRoot.GetComponent<UIEquipIconController>();
		
		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		// For example, a current_scene of "Home" selects the object stored under HomeRoot.
		UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIBackpackDetail-3");
		evt.Param.Add("bundleName", "Global");
		
		Dictionary<String, Object> param = new Dictionary<String, Object>();

		param.Add("spec", data.equipData);

		param.Add("reason" , "equipUp");
		param.Add("canQh" , data.isCanQh);
		param.Add("canJL" , data.isCanJL);
		param.Add("canSX" , data.isCanSX);

		evt.Param.Add("param", param);
		
		EventManager.Instance.pushEvent(evt, gameObj);
	}
}
