/*
 * Pushes a Game.DungeonState event at uiRoot carrying the home controller, the dungeon controller
 * and useDiamond true. homeCtrl is looked up again from the HomeRoot variable on every click.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class ShunOpenDelegate : UIDelegate {
	public GameObject uiRoot = null;
	
	private HomeController homeCtrl = null;
	
	/// <summary>
	/// Pushes a dungeon state event, with the diamond flag set, onto the floor.
	/// </summary>
	public void onClick(GameObject obj) {
		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        DungeonController ctrl = uiRoot.GetComponent<DungeonController>();
		homeCtrl = homeRoot.GetComponent<HomeController>();
		
		
		GameEvent dungeonEvent = LuaUtil.createGameEvent("Game.DungeonState");
        dungeonEvent.Param.Add("cityCtrl", homeCtrl);
        dungeonEvent.Param.Add("dungeonCtrl", ctrl);
        dungeonEvent.Param.Add("useDiamond", true);
        EventManager.Instance.pushEvent(dungeonEvent, uiRoot);
	}
}
