/*
 * Opens the UICreateBuilding popup from the "Home" bundle. It pushes a "Game.PopUI" event to the
 * "HomeRoot" object stored in Variables; no request is sent and no param entry is added.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using UnityEngine;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Util;
using com.model.thrift.game;

using K0.Native;
namespace K0{
/// <summary>
/// 建造
/// </summary>
public class RebuildDelegate:UIDelegate
{
	public void onClick(GameObject obj) {


		GameObject root = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
		GameEvent rebuildEvent= LuaUtil.createGameEvent ("Game.PopUI");
		rebuildEvent.Param.Add("uiName","UICreateBuilding");
		rebuildEvent.Param.Add("bundleName","Home");
		EventManager.Instance.pushEvent(rebuildEvent,root);
								

		
	
		
		
	}


}
}
