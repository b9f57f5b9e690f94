/*
 * Opens the bag hero list for a building bed slot, unless the player is viewing a friend's home.
 * The bed index comes from the parent object's name, which must parse as an integer. The click
 * type "BuildingHeroList" is stored before the Game.PopUI event is pushed to the home root, and
 * the building item controller is passed as the event's param.
 */
using UnityEngine;
using System.Collections.Generic;
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Util;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;

public class NotCheckHeroInfoDelegate : UIDelegate {
	public GameObject uiRoot;
	
	private Dictionary<string, object> param = new Dictionary<string, object>();
	
	public NotCheckHeroInfoDelegate() {}
	
	public void onClick(GameObject obj){
		bool isFriendHome = (bool)(FennoDexApplication.Instance.Variables ["isFriendHome"]);
		if (isFriendHome) {
			return;
		}
		GameObject myHomeObj = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		UIBuildingInfoItemController uibc = uiRoot.GetComponent<UIBuildingInfoItemController>();
		uibc.bedIndex = int.Parse(uibc.transform.parent.gameObject.name);
		
		GameEvent event1 = LuaUtil.createGameEvent("Game.PopUI");
		event1.Param.Add("uiName", "UIBagHeroList");
		event1.Param.Add("bundleName", "Global");
		event1.Param.Add("param", uibc);
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables , "heroList_click_type", "BuildingHeroList");
		EventManager.Instance.pushEvent(event1, myHomeObj);
	}
}
