/*
 * Opens UICombatPrepare from the Global bundle. It passes the arena battle type when current_scene
 * is "PvpScene", and the world PvE type otherwise.
 */
using System;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class ShowCombatPrepareDelegate : UIDelegate {
	
	private void onClick(GameObject obj) {
		GameEvent uiEvent = LuaUtil.createGameEvent("Game.PopUI");
        uiEvent.Param.Add("uiName", "UICombatPrepare");
        uiEvent.Param.Add("bundleName", "Global");
		String  sceneName= FennoDexApplication.Instance.Variables["current_scene"] as String ;
		if(sceneName.Equals("PvpScene")){
			uiEvent.Param.Add("param", BattleType.BT_PVP_ARENA);
		}else{
        	uiEvent.Param.Add("param", BattleType.BT_PVE_WORLD);
		}
        EventManager.Instance.pushEvent(uiEvent, FennoDexApplication.Instance.gameObject);
	}
}
