/*
 * Opens the kingdom naming panel UIKingName from the Home bundle at the current scene root,
 * passing the number currently chosen on the king selection screen that uiRoot points to.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;

public class OpenKingdomNameDelegate : UIDelegate
{
		/// <summary>
		/// Expected to hold a UIKingSelectController; its chooseNum becomes the popup's param.
		/// </summary>
		public GameObject uiRoot;

		public OpenKingdomNameDelegate () : base ()
		{

		}

		public void onClick (GameObject obj)
		{
				UIKingSelectController uiRootCtrl = uiRoot.GetComponent<UIKingSelectController> ();

				string currentScene = FennoDexApplication.Instance.Variables ["current_scene"] as string;
				GameObject mainRoot = FennoDexApplication.Instance.Variables [currentScene + "Root"] as GameObject;

				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UIKingName");
				ge.Param.Add ("bundleName", "Home");
				ge.Param.Add ("param", uiRootCtrl.chooseNum);

				EventManager.Instance.pushEvent (ge, mainRoot);
		}
}
