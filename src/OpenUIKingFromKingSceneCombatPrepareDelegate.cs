/*
 * Marks the shared state as king mode and opens the combat-prepare UI from the Global bundle on
 * the king scene root. KingSceneController.OnDestroy removes the flag.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Delegate;

public class OpenUIKingFromKingSceneCombatPrepareDelegate : UIDelegate
{
	public override void onClick(GameObject obj){
		LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "isKing", true);
		GameObject root = FennoDexApplication.Instance.Variables ["KingSceneRoot"] as GameObject;
		GameEvent evt = LuaUtil.createGameEvent ("Game.PopUI");
		evt.Param.Add ("uiName", "UIKingCombatPrepare");
		evt.Param.Add ("bundleName", "Global");
		EventManager.Instance.pushEvent (evt, root);

	}
}
