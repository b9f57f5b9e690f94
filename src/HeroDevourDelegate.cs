/*
 * Opens the bag hero list for devouring from a hero-chip slot. It stores heroList_click_type as
 * DevourHeroList in the shared Variables before pushing a Game.PopUI event for UIBagHeroList in
 * the Global bundle. The event takes the chip controller as its parameter and the home root as its
 * target.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using System.Collections.Generic;

public class HeroDevourDelegate : UIDelegate
{
		public GameObject uiRoot;
		private Dictionary<string, object> param = new Dictionary<string, object> ();
		
		public void onClick (GameObject obj)
		{
				GameObject root = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
				UIHeroChipItemInController chipCtrl = uiRoot.GetComponent<UIHeroChipItemInController> ();
				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UIBagHeroList");
				ge.Param.Add ("bundleName", "Global");
				ge.Param.Add ("param", chipCtrl);
				LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "heroList_click_type", "DevourHeroList");
				EventManager.Instance.pushEvent (ge, root);
		}
}
