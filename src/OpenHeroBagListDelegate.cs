/*
 * Opens UIBagHeroList from the Global bundle while in the Home scene, first marking the hero list
 * click type as "MainBagHero". After pushing the event it saves the bag's NewHero value under the
 * ui-hero-mark player preference and asks UIMainController to refresh its hero icon.
 */
using System;
using System.Collections.Generic;


using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;

using com.message.thrift.global;
using com.message.thrift.city;
using com.model.thrift.game;

public class OpenHeroBagListDelegate : UIDelegate
{
	public OpenHeroBagListDelegate()
	{
	}

	public void onClick(UnityEngine.GameObject obj)
	{
		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		Dictionary<String, Object> param = new Dictionary<String, Object>();
		// Outside Home the click does nothing.
		if(scene == "Home")
		{
			UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables["HomeRoot"] as UnityEngine.GameObject;
			GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
			evt.Param.Add("uiName", "UIBagHeroList");
			evt.Param.Add("bundleName", "Global");
			
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "heroList_click_type", "MainBagHero");

			EventManager.Instance.pushEvent(evt, gameObj);

			DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
			UnityEngine.PlayerPrefs.SetInt("ui-hero-mark",bag.NewHero);
			UIMainController.Instance.updateHeroIcon();
		}
	}
}
