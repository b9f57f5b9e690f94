/*
 * When a potion icon is clicked, pushes a Game.PopUI event for UIBattleMedica from the World
 * bundle to the application object, passing the clicked object's name as param.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;

/// <summary>
/// 点击药剂图标
/// </summary>
public class OpenMedicaDelegate:UIDelegate
{
		public OpenMedicaDelegate()
		{
		}

		public void onClick(GameObject obj) {
				GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
				ge.Param.Add("uiName", "UIBattleMedica");
				ge.Param.Add("bundleName","World");
				ge.Param.Add ("param", obj.name);
				EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);

		}
}
