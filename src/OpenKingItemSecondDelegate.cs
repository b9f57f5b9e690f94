/*
 * Pops up UIKingEquipReplaceItem2 from the Home bundle, passing the equipData of the
 * UIKingEquipReplaceItemController on uiRoot to the current scene's root object.
 */
using System;

using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;

public class OpenKingItemSecondDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;

	public OpenKingItemSecondDelegate(){}

	public void onClick(UnityEngine.GameObject obj)
	{
		UIKingEquipReplaceItemController ctrl = uiRoot.GetComponent<UIKingEquipReplaceItemController>();

		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		// The root is looked up under the current_scene value followed by "Root".
		UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIKingEquipReplaceItem2");
		evt.Param.Add("bundleName", "Home");
		evt.Param.Add("param", ctrl.equipData);

		EventManager.Instance.pushEvent(evt, gameObj);
	}
}
