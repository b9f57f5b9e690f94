/*
 * Pops up UIKingDetailInfo-1 from the Global bundle with the equipSpec of the
 * UIKingEquipItemController on uiRoot and the open type "king", sending the event to the
 * application's own game object.
 */
using System;
using System.Collections.Generic;

using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;

public class OpenKingEquipDetailDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;

	public OpenKingEquipDetailDelegate()
	{
	}
	
	public void onClick(UnityEngine.GameObject obj)
	{
		UIKingEquipItemController ctrl = uiRoot.GetComponent<UIKingEquipItemController>();
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIKingDetailInfo-1");
		evt.Param.Add("bundleName", "Global");
		
		Dictionary<String,Object> param = new Dictionary<string, object>();
		// The spec is passed on as the controller holds it, with no lookup here.
		param.Add("equipInfo",ctrl.equipSpec);
		param.Add("openType","king");
		evt.Param.Add("param",param);
		
		EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);

	}
}
