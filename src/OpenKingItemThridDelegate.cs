/*
 * Pops up UIKingEquipReplaceItem3 from the Home bundle, passing the UIKingEquipIconController on
 * uiRoot itself as the parameter.
 */
using System;

using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;

using com.model.thrift.game;

public class OpenKingItemThridDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;
	
	public OpenKingItemThridDelegate(){}
	
	public void onClick(UnityEngine.GameObject obj)
	{
		UIKingEquipIconController ctrl = uiRoot.GetComponent<UIKingEquipIconController>();
		// The replace-item controller sits on the object four levels above uiRoot, so moving this
		// icon in the hierarchy changes which object is searched.
		UIKingEquipReplaceItemController ctrl2 = uiRoot.transform.parent.parent.parent.parent.gameObject.GetComponent<UIKingEquipReplaceItemController>();

		// Copied before the push, so the controller passed as the parameter carries that equipment
		// too.
		ctrl.equipData2 = ctrl2.equipData;

		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIKingEquipReplaceItem3");
		evt.Param.Add("bundleName", "Home");
		evt.Param.Add("param", ctrl as Object);
		

		EventManager.Instance.pushEvent(evt, gameObj);
	}
}
