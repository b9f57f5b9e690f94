/*
 * Opens the UIBagHeroList panel from the Global bundle, but only while the current scene is Home.
 * Before the pop-up it records "dungeonRankList" as the hero list click type and stores the
 * PveBattleArray of itemCtrl's kingdom data under the same key, so both the mode and the data sit
 * in the application variables.
 */
using System;
using System.Collections.Generic;


using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;

using com.message.thrift.city;
using com.message.thrift.global;
using com.model.thrift.game;

public class OpenDungeonRankHeroListDelegate : UIDelegate
{
	public UIKingRankThreeItemController itemCtrl;

	public OpenDungeonRankHeroListDelegate()
	{
	}

	public void onClick(UnityEngine.GameObject obj)
	{
		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		Dictionary<String, Object> param = new Dictionary<String, Object>();
		// In any other scene the click does nothing.
		if(scene == "Home")
		{
			UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables["HomeRoot"] as UnityEngine.GameObject;
			GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
			evt.Param.Add("uiName", "UIBagHeroList");
			evt.Param.Add("bundleName", "Global");
			
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "heroList_click_type", "dungeonRankList");
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "dungeonRankList", itemCtrl.kingdomData.PveBattleArray);

			EventManager.Instance.pushEvent(evt, gameObj);
		}
	}
}
