/*
 * Opens the PVP rules screen ("UIPvpguize") by pushing a "Game.PopUI" event at the object stored
 * under "PvpSceneRoot".
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using UnityEngine;
using FennoDex.Util;
public class OpenPvpRuleDelegate : UIDelegate {
	
	public void onClick (GameObject obj) {

        GameObject go = FennoDexApplication.Instance.Variables["PvpSceneRoot"] as GameObject;
        GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
        e.Param.Add("uiName", "UIPvpguize");
        e.Param.Add("bundleName", "PvpScene");
        EventManager.Instance.pushEvent(e, go); 
	}
}
