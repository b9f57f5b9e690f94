/*
 * Opens the combat preparation skill panel UICombatPrepareSkill from the Global bundle by pushing
 * a Game.PopUI event to the application object; the clicked object is not used.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Event;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Util;

/// <summary>
/// 技能选择关卡UI
/// </summary>
public class PassiveSkillSelectDelegate:UIDelegate
{

		public PassiveSkillSelectDelegate ():base()
		{
		
		}
		
		public void  onClick (GameObject obj)
		{
				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UICombatPrepareSkill");
				ge.Param.Add ("bundleName","Global");
				EventManager.Instance.pushEvent (ge, FennoDexApplication.Instance.gameObject);
		}
}
