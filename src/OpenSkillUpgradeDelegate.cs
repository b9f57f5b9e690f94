/*
 * Opens the skill upgrade panel for the hero shown by uiRootCtrl, but only in the Home scene. The
 * clicked object's parent name picks the skill, and a dictionary passes hero data, skill id, both
 * skill states and the hero info controller to UISkillUP.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;

public class OpenSkillUpgradeDelegate:UIDelegate
{

		public UIHeroInfoController uiRootCtrl;

		public OpenSkillUpgradeDelegate () : base ()
		{

		}

		public void onClick (GameObject obj)
		{
				// A direct cast, so a non-string value throws instead of giving null.
				string currentScene = (string)FennoDexApplication.Instance.Variables ["current_scene"];

				if (!currentScene.Equals ("Home")) {
						return;
				}

				GameObject homeRoot = FennoDexApplication.Instance.Variables [currentScene + "Root"] as GameObject;

				var heroData = uiRootCtrl.HeroData;
				var heroInfo = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IHero>(heroData.RefId);
				string skillIndex = obj.transform.parent.name;
				string skillId;
				// A parent named "1" means the active skill; any other name picks the passive
				// skill.
				if (skillIndex.Equals ("1")) {
						skillId = heroInfo.ActiveSkill;
				} else {
						skillId = heroInfo.PassiveSkill; 
				}
				
				var param = new Dictionary<string, object> ();
				param.Add ("HeroData", heroData);
				param.Add ("SkillId", skillId);
				param.Add ("ActiveSkillState", uiRootCtrl.activeSkillState);
				param.Add ("PassiveSkillState", uiRootCtrl.passiveSkillState);
				param.Add ("HeroInfoCtrl", uiRootCtrl);

				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UISkillUP");
				ge.Param.Add ("bundleName", "Global");
				ge.Param.Add ("param", param);
				
				EventManager.Instance.pushEvent (ge, homeRoot);
		}
}
