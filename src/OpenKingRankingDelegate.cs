/*
 * Opens the king ranking panel: on click it looks up the current scene's root object and pushes a
 * Game.PopUI event for UIKingtop from the Global bundle to that root.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;

public class OpenKingRankingDelegate : UIDelegate
{
		public OpenKingRankingDelegate() : base()
		{
		}

		public void onClick (GameObject obj)
		{
				string currentScene = FennoDexApplication.Instance.Variables ["current_scene"] as string;
				// Scene roots are stored under the scene name plus "Root", so scene "Home" maps to
				// key "HomeRoot".
				GameObject uiRoot = FennoDexApplication.Instance.Variables [currentScene + "Root"] as GameObject;
				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UIKingtop");
				ge.Param.Add ("bundleName","Global");
				EventManager.Instance.pushEvent (ge, uiRoot);
		}
}
