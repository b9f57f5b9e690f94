/*
 * Pops up UIBackpackDetail-3 from the Global bundle for the equipment in the UIEquipIconController
 * on uiRoot, with the reason "heroInfoEquip" and the controller's three isCan flags. When the
 * controller has hero data, that hero is stored under HeroInfoData before the event is sent to the
 * current scene's root.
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

public class OpenInfoEquipDetailDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;
	
	public OpenInfoEquipDetailDelegate()
	{
	}
	
	public void onClick(UnityEngine.GameObject obj)
	{
		// isFriendHome is cast straight to bool, so it must be present and boolean; when it is
		// true the click is ignored.
		bool isfriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		if(isfriend == true){
			return ;
		}
		UIEquipIconController data = uiRoot.GetComponent<UIEquipIconController>();
		
		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIBackpackDetail-3");
		evt.Param.Add("bundleName", "Global");
		
		Dictionary<String, Object> param = new Dictionary<String, Object>();
		param.Add("spec", data.equipData);
		
		param.Add("reason" , "heroInfoEquip");
		param.Add("canQh" , data.isCanQh);
		param.Add("canJL" , data.isCanJL);
		param.Add("canSX" , data.isCanSX);
		
		evt.Param.Add("param", param);
		
		if(data.heroData != null){
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "HeroInfoData" , data.heroData);
		}
		EventManager.Instance.pushEvent(evt, gameObj);
	}
}
