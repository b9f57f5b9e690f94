/*
 * Handles a click by asking the event system to pop up the UIBackpackDetail-5 panel from the
 * Global bundle. It hands the panel the clicked item's grandparent object and the
 * UIHeroStarUpController found on uiRoot, and it sets that controller's isChip flag from the
 * grandparent's name before pushing the event.
 */
using System;
using System.Collections.Generic;

using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;

using com.model.thrift.game;

public class OpenActivitionDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;

	public OpenActivitionDelegate()
	{
	}

	public void onClick(UnityEngine.GameObject obj)
	{
		UIHeroStarUpController ctrl = uiRoot.GetComponent<UIHeroStarUpController>();

		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		Dictionary<String, Object> data = new Dictionary<String, Object>();
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIBackpackDetail-5");
		evt.Param.Add("bundleName", "Global");
		
		data.Add("clickObjectParent", obj.transform.parent.parent.gameObject);
		data.Add("uiCtrl", ctrl);
		evt.Param.Add("param", data);

		// Only a grandparent named exactly "5di" clears isChip; any other name sets it.
		if(obj.transform.parent.parent.gameObject.name.Equals("5di")){
			ctrl.isChip = false;
		}else{
			ctrl.isChip = true;
		}

		EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
	}
}
