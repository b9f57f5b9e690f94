/*
 * Opens the candidate skill list UIKingSkillchoice from the Home bundle at the current scene root,
 * with a param that depends on which screen uiRoot is.
 */
using UnityEngine;
using System;
using com.model.thrift.game;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;

/// <summary>
/// 弹出候选技能列表UI
/// </summary>
public class OpenSkillChoiceDelegate : UIDelegate
{
		public GameObject uiRoot ;
	
		public OpenSkillChoiceDelegate ():base()
		{
	
		}
		
		public void onClick (GameObject obj)
		{
				string currentScene = FennoDexApplication.Instance.Variables ["current_scene"] as string;
				var mainRoot = FennoDexApplication.Instance.Variables [currentScene + "Root"] as GameObject;
				//浮出技能候选列表
				GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
				//判定点了技能图标还是选择事件
				ge.Param.Add ("uiName", "UIKingSkillchoice");
				ge.Param.Add ("bundleName", "Home");

				// From UIKingDetail-1 the clicked object itself is sent. From skillIcon the icon
				// controller is sent after it records the clicked object's parent as indexObj. Any
				// other uiRoot name sends no param.
				if (uiRoot.name.Equals("UIKingDetail-1")) {
						ge.Param.Add ("param", obj);
				}else if(uiRoot.name.Equals("skillIcon")){
					UIKingSkillIconController uiSkillCtrl = uiRoot.GetComponent<UIKingSkillIconController> ();
					uiSkillCtrl.indexObj = obj.transform.parent.gameObject;
					ge.Param.Add ("param", uiSkillCtrl);
				}
				
				EventManager.Instance.pushEvent (ge, mainRoot);		
		}
}
