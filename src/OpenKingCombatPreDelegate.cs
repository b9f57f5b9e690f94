/*
 * Pops up UIKingCombatPrepare from the Global bundle with no parameter, sending the event to the
 * object stored under HomeRoot whatever the current scene.
 */
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;

public class OpenKingCombatPreDelegate : UIDelegate
{
	public OpenKingCombatPreDelegate()
	{
	}

	public void onClick(UnityEngine.GameObject obj)
	{
		UnityEngine.GameObject homeUIRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as UnityEngine.GameObject;
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIKingCombatPrepare");
		evt.Param.Add("bundleName", "Global");
		
		EventManager.Instance.pushEvent(evt, homeUIRoot);
	}
}
