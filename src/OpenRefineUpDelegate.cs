/*
 * Opens the refine panel UIEquipUPUP for a piece of equipment, taking the equipment data from
 * whichever controller uiRoot carries. An equip detail controller is checked first, then an equip
 * upgrade controller, and the param dictionary records which one supplied the data as uiRootType.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;

/// <summary>
/// 装备洗练升级
/// </summary>
public class OpenRefineUpDelegate : UIDelegate
{
		
		public GameObject  uiRoot ;
	
		public OpenRefineUpDelegate ():base()
		{
			
		}
	
		public void  onClick (GameObject obj)
		{
				UIEquipDetailController uiConfirmCtrl = uiRoot.GetComponent<UIEquipDetailController> ();
				UIEquipUpController uiPopCtrl = uiRoot.GetComponent<UIEquipUpController> ();
				string currentScene = FennoDexApplication.Instance.Variables ["current_scene"] as string;

				GameObject mainRoot = FennoDexApplication.Instance.Variables [currentScene + "Root"] as GameObject;

				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				ge.Param.Add ("uiName", "UIEquipUPUP");
				ge.Param.Add ("bundleName", "Global");

				//提出数据
				var dict = new Dictionary<string, object> ();
				// If uiRoot carries neither controller, the event is pushed with no param.
				if (uiConfirmCtrl != null) {
						dict.Add ("uiRootType", "UIEquipDetail");
						dict.Add ("equipData", uiConfirmCtrl.equipData);
						ge.Param.Add ("param", dict);
				} else if (uiPopCtrl != null) {
						dict.Add ("uiRootType", "UIEquipUp");
						dict.Add ("equipData", uiPopCtrl.equipData);
						ge.Param.Add ("param", dict);
				}

				EventManager.Instance.pushEvent (ge, mainRoot);
		}
}
