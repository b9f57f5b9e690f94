/*
 * Opens the combat info popup for the enemy king this button belongs to and stores that enemy's
 * difficulty level for the battle that follows.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.model.bean.game.spec;
using com.message.thrift.city;
using FennoDex.Util;
using FennoDex.UI;

public class OpenEnemyKingInfoDelegate : UIDelegate {

	public UIKingEnemy ctrl;

	public override void onClick(GameObject obj)
	{
		UIKingSceneController.Instance.uiKingSceneItemState (false);
		string scene = FennoDexApplication.Instance.Variables ["current_scene"] as string;
		// The popup's root object is found by adding "Root" to the current scene's name, so
		// "KingScene" gives "KingSceneRoot".
		GameObject uiRoot = FennoDexApplication.Instance.Variables [scene + "Root"] as GameObject;
		GameEvent evt1 = LuaUtil.createGameEvent("Game.PopUI");
		evt1.Param.Add("uiName","UIKingCombatInfo-1");
		evt1.Param.Add("bundleName","KingScene");
		// The UIKingEnemy controller itself is passed as the popup's parameter.
		evt1.Param.Add("param",ctrl as System.Object);
		EventManager.Instance.pushEvent(evt1,uiRoot);
		// The difficulty set by UIKingEnemy.info, 1 to 3, is kept for later reads.
		LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication. Instance.Variables, "KingBattleDifficulty",ctrl.difficulty);
	}
}
