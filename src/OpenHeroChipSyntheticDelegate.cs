/*
 * Pops up UIHeroChipSynthetic from the Global bundle for the hero chip whose name is shown by the
 * UIBackItemController on uiRoot. The bag's HeroChipList maps that name to an id, and the id
 * selects the DChip from the HeroChipList application variable by its Id_I field.
 */
using System;
using FennoDex.Delegate;
using com.message.thrift.global;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using System.Collections.Generic;

public class OpenHeroChipSyntheticDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;
	
	public OpenHeroChipSyntheticDelegate()
	{
	}
	
	public void onClick(UnityEngine.GameObject obj)
	{
		UIBackItemController ctl = uiRoot.GetComponent<UIBackItemController>();
		string name = ctl.ItemName.text;
		// Text equal to "null" or empty means no chip is shown, and the click is ignored.
		if(!name.Equals("null")&&!name.Equals(string.Empty))
		{
			DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
			string id = bag.HeroChipList[name];
			List<DChip> list = FennoDexApplication.Instance.Variables["HeroChipList"] as List<DChip>;
			DChip chip = LuaUtil.getValueWithIdFromList(list, "Id_I", id) as DChip;
			String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
			UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
			
			GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
			evt.Param.Add("uiName", "UIHeroChipSynthetic");
			evt.Param.Add("bundleName", "Global");
			
			evt.Param.Add("param",chip);
			
			EventManager.Instance.pushEvent(evt, gameObj);
		}
	}
}
