/*
 * Opens the backpack detail popup for a prop in a bag slot: the slot's DProp is resolved to its
 * IProp spec by RefId, and the spec is sent with reason "bag" to UIBackpackDetail-2 on the
 * application object.
 */
using UnityEngine;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;

/// <summary>
/// 背包道具图标详情
/// </summary>
public class OpenPropDetailDelegate:UIDelegate
{
		/// <summary>
		/// Expected to hold the UIBackItemController of the clicked slot.
		/// </summary>
		public GameObject uiRoot;

		public OpenPropDetailDelegate ():base()
		{

		}
		
		public void onClick (GameObject obj)
		{
				UIBackItemController uiRootCtrl = uiRoot.GetComponent<UIBackItemController> ();
		
				// An empty slot opens nothing.
				if (uiRootCtrl.ItemData == null) {
						return;
				}
		
				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UIBackpackDetail-2");
				ge.Param.Add ("bundleName", "Global");
				var prop = uiRootCtrl.ItemData as DProp;
				var propSpec = FennoDex.Application.FennoDexApplication.getSpecItem<com.model.bean.game.spec.IProp> (prop.RefId);
				var dict = new Dictionary<string, object> ();
				dict.Add ("spec", propSpec);
				dict.Add ("reason", "bag");
				ge.Param.Add ("param", dict);
				EventManager.Instance.pushEvent (ge, FennoDexApplication.Instance.gameObject);
		}
}
