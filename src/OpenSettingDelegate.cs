/*
 * Opens the options panel UIOption from the Global bundle, pushing the event to the Home scene
 * root whatever the current scene is.
 */
using UnityEngine;
using FennoDex.Event;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;

public class OpenSettingDelegate:UIDelegate
{
	public OpenSettingDelegate()
	{

	}

	public void onClick(GameObject obj)
	{
		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;

		GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
		ge.Param.Add ("uiName", "UIOption");
		ge.Param.Add ("bundleName","Global");
		EventManager.Instance.pushEvent (ge, homeRoot);
	}

}
