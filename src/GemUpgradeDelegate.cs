/*
 * Opens the gem upgrade screen for the detail panel's gem only when the gem spec names an upgrade;
 * an empty UpgradeId or the text null ends the click. Otherwise a Game.PopUI event for UIGemUP
 * carries the gem data.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.UI;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Application;

public class GemUpgradeDelegate:UIDelegate
{
		public UIGemDetailController uiRootCtrl;
		
		public void onClick (GameObject obj)
		{
				if (uiRootCtrl.gemSpec.UpgradeId.Equals (string.Empty) || uiRootCtrl.gemSpec.UpgradeId.Equals ("null")) {
						
						return;
				}
				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UIGemUP");
				ge.Param.Add ("bundleName", "Global");
 				ge.Param.Add ("param", uiRootCtrl.gemData);
				
				EventManager.Instance.pushEvent (ge,FennoDexApplication.Instance.gameObject);
		}
}
