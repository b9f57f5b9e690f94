/*
 * Starts combat preparation for the sky level in the detail view. With no challenge times left it
 * shows an error; otherwise it stores the chosen difficulty and the level data and pops
 * UICombatPrepare.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class ToCombatPrepareDelegate : UIDelegate {
	
	public UISkyDetailController uiRootCtrl;
	
	private void onClick(GameObject obj) {
		
		DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		if(player.SkyChallengeTimes <= 0) {
			UIManager.Instance.popErrorDlg("ui.confirmDlg.error.skyLevel challengeTimes is not enough");
			return;
		}
		
		ISkyland levelSpec = uiRootCtrl.skylandInfo;
		DSkyland levelData = uiRootCtrl.skylandData;
		
		// The first toggle that is on sets the difficulty to its position plus one, so the second
		// toggle stores 2; if none is on, the value stored earlier stays.
		for(int i = 0; i < uiRootCtrl.toggles.Length; i++){
			UIToggle toggle = uiRootCtrl.toggles[i].GetComponent<UIToggle>();
			if(toggle.value){
				LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "skyLevel_difficulty", i+1);
				break;
			}
		}
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "current_level", levelData);
		GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
		ge.Param.Add ("uiName", "UICombatPrepare");
		ge.Param.Add ("bundleName", "Global");
		EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
	}
}
