/*
 * Opens the bag hero list UIBagHeroList for rebirth, but only when the current scene is exactly
 * "Home". It stores "RebirthHeroList" as heroList_click_type in shared Variables before pushing
 * the event, then saves the bag's NewHero count under ui-hero-mark and asks the main controller to
 * refresh its hero icon.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.game;

public class OpenRebirthHeroListDelegate : UIDelegate
{
		public OpenRebirthHeroListDelegate () : base ()
		{
		}

		public void onClick (GameObject obj)
		{
				string currentScene = FennoDexApplication.Instance.Variables ["current_scene"] as string;

				if (currentScene == "Home") {//英雄总览界面
						GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
					
						GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
						ge.Param.Add ("uiName", "UIBagHeroList");
						ge.Param.Add ("bundleName","Global");

						LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "heroList_click_type", "RebirthHeroList");
					
						EventManager.Instance.pushEvent (ge, homeRoot);

						//更新红点提示
						var bag = FennoDexApplication.Instance.Variables ["DBag"] as DBag;

						PlayerPrefs.SetInt("ui-hero-mark",bag.NewHero);

						UIMainController.Instance.updateHeroIcon();
				}
		}
}
