/*
 * Opens UIHeroInfo_now from the Global bundle for this item's friend hero. It passes a dictionary
 * holding the hero data and the reason "setFriendTeam" as the event's param.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using com.model.thrift.game;
using System.Collections.Generic ;

public class SetFriendDelegate : UIDelegate {
	public GameObject uiRoot = null;
	
	public void onClick(GameObject obj) {
		
		UIFriendHeroListItemController ctrl = uiRoot.GetComponent<UIFriendHeroListItemController>();
		
		DHero heroData = ctrl.heroData;
		
		GameEvent uiEvent = LuaUtil.createGameEvent("Game.PopUI");
        uiEvent.Param.Add("uiName", "UIHeroInfo_now");
        uiEvent.Param.Add("bundleName", "Global");
		
		Dictionary<string , object> temp = new Dictionary<string , object>() ;
		temp.Add("heroData" , heroData) ;
		temp.Add("reason" , "setFriendTeam") ;
		uiEvent.Param.Add("param", temp) ;
		EventManager.Instance.pushEvent(uiEvent, FennoDexApplication.Instance.gameObject);
	}
}
