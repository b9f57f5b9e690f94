/*
 * Opens an item detail popup from several upgrade screens, using the name of uiRoot to choose
 * which controller to read and which item to show. Prop lookups store the spec in a field and call
 * openProp; gem and hero lookups pass their spec straight to openGem or openChip. Each helper
 * pushes a Game.PopUI event to the application object with a dictionary of spec and reason "bag",
 * and they differ only in the popup name. A uiRoot name matching none of the four cases does
 * nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.model.thrift.game;

using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;

/// <summary>
/// 英雄升星界面点击升星浮出道具框事件
/// </summary>
public class OpenPropDetailFromHeroInfoDelegate:UIDelegate
{
		/// <summary>
		/// Set by onClick just before openProp reads it, so it holds the last prop looked up.
		/// </summary>
		private com.model.bean.game.spec.IProp spec;
		public GameObject uiRoot;
	
		public OpenPropDetailFromHeroInfoDelegate ():base()
		{
			
		}

		public void onClick (GameObject obj)
		{

				if (uiRoot.name == "UIHeroStarUp-1") {
						//头像碎片合成跳转
						UIHeroStarUpController uiRootCtrl = uiRoot.GetComponent<UIHeroStarUpController> ();
						// Only the first entry of the star-up prop list is shown.
						spec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IProp>(uiRootCtrl.starUpSpec.StarUpProp[0]);
						openProp();	

				} else if (uiRoot.name == "UIHeroUp-1") {
						//英雄突破		
						UIHeroUpController uiRootCtrl = uiRoot.GetComponent<UIHeroUpController> ();
						// The object named yinghun shows the hero's own detail; any other object
						// shows the first break prop.
						if (obj.name != "yinghun") {
								spec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IProp>(uiRootCtrl.heroBreakSpec.BreakProp[0]);	
								openProp();	
						} else {
								var heroSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IHero>(uiRootCtrl.heroData.RefId);
								openChip(heroSpec);	
						}
				} else if (uiRoot.name == "UIEquipUP") {
						//装备洗练升级
						UIEquipUpController uiRootCtrl = uiRoot.GetComponent<UIEquipUpController> ();	
						// The consume entry is split at 'X' and the part before the first X is
						// used as the gem id, so an entry "g1X5" looks up gem "g1".
						var gemInfo = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IGem>(uiRootCtrl.equipLvInfo.ConsumeProp [0].Split ('X') [0]);
						openGem (gemInfo);
				} else if (uiRoot.name == "UIEquipUPUP") {
						//装备精钢升级
						UIEquipRefineController uiRootCtrl = uiRoot.GetComponent<UIEquipRefineController> ();
						spec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IProp>(uiRootCtrl.propId);	
						openProp();	
				}
		
		}

		private void openProp()
		{
				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UIBackpackDetail-2");
				ge.Param.Add ("bundleName", "Global");
				var dict = new Dictionary<string, object> ();
				dict.Add ("spec", spec);
				dict.Add ("reason", "bag");
				ge.Param.Add ("param", dict);
				EventManager.Instance.pushEvent (ge, FennoDexApplication.Instance.gameObject);
		}
		
		private void openGem(com.model.bean.game.spec.IGem gemInfo)
		{
				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UIBackpackDetail-1");
				ge.Param.Add ("bundleName","Global");
				var dict = new Dictionary<string, object> ();
				dict.Add ("spec", gemInfo);
				dict.Add ("reason", "bag");
				ge.Param.Add ("param", dict);
				EventManager.Instance.pushEvent (ge, FennoDexApplication.Instance.gameObject);
		}
		
		private void openChip(com.model.bean.game.spec.IHero chip)
		{
				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UIBackpackDetail-hero");
				ge.Param.Add ("bundleName", "Global");
				var dict = new Dictionary<string, object> ();
				dict.Add ("spec", chip);
				dict.Add ("reason", "bag");
				ge.Param.Add ("param", dict);
				EventManager.Instance.pushEvent (ge, FennoDexApplication.Instance.gameObject);
		}
}
