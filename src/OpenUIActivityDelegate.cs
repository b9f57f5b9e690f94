/*
 * Opens the activity window by pushing a Game.PopUI event, naming UIActivity and the Home bundle,
 * to the HomeRoot object stored in the application's variables.
 */
using UnityEngine;
using FennoDex;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Delegate;
using FennoDex.Application;

/// <summary>
/// 打开活动界面的按钮响应类
/// </summary>
public class OpenUIActivityDelegate : UIDelegate {
	public void onClick(GameObject obj){
		GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
		GameEvent gameEvent = LuaUtil.createGameEvent ("Game.PopUI");
		gameEvent.Param.Add ("uiName", "UIActivity");
		gameEvent.Param.Add ("bundleName", "Home");
		EventManager.Instance.pushEvent (gameEvent, homeRoot);
	}
}
