/*
 * Routes a click on one of three buttons, told apart by the clicked object's name, to a pop-up for
 * the hero held by the UIHeroInfoController on uiRoot. "QiangHua" always opens UIHeroChipItemIn-1.
 * "shengxing" opens UIHeroStarUp-1 unless the hero already has five stars, and "tupo" opens
 * UIHeroUp-1 only when its checks on QhLevel and Star pass. A refused action shows an error dialog
 * instead, and any other name does nothing. Each opened pop-up receives the HeroData object and
 * goes to the current scene's root.
 */
using System;

using com.message.thrift.city;

using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.UI;
using com.model.thrift.game;

public class OpenHeroOperationDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;

	public OpenHeroOperationDelegate()
	{
	}

	public void onClick(UnityEngine.GameObject obj)
	{
		if(obj.name.Equals("QiangHua"))
		{
			UIHeroInfoController ctl = uiRoot.GetComponent<UIHeroInfoController>();
			string scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
			UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
			
			GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
			evt.Param.Add("uiName", "UIHeroChipItemIn-1");
			evt.Param.Add("bundleName", "Global");
			evt.Param.Add("param", ctl.HeroData);

			EventManager.Instance.pushEvent(evt, gameObj);
		}
		else if(obj.name.Equals("shengxing")){
			UIHeroInfoController ctl = uiRoot.GetComponent<UIHeroInfoController>();
			string scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
			UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
			// Star 5 is the limit here: a hero at 5 gets the "ui.hero.star.is.highest" error
			// instead of the pop-up.
			if(ctl.HeroData.Star!=5){
			GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
			evt.Param.Add("uiName", "UIHeroStarUp-1");
			evt.Param.Add("bundleName", "Home");
			evt.Param.Add("param", ctl.HeroData);
			EventManager.Instance.pushEvent(evt, gameObj);
			}else{
				UIManager.Instance.popErrorDlg("ui.hero.star.is.highest");
			}
		}
		else if(obj.name.Equals("tupo")){
			UIHeroInfoController ctl = uiRoot.GetComponent<UIHeroInfoController>();
			string scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
			UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
			// Breakthrough needs five stars and a QhLevel other than heroSpec.BreakLvLimit, which
			// is the cap.
			if(ctl.HeroData.QhLevel!=ctl.heroSpec.BreakLvLimit&&ctl.HeroData.Star==5){
				GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
				evt.Param.Add("uiName", "UIHeroUp-1");
				evt.Param.Add("bundleName", "Home");
				evt.Param.Add("param", ctl.HeroData);
				EventManager.Instance.pushEvent(evt, gameObj);
				}else{
					// The error dialogs use heroSpec.BreakLvLimit, the same cap as the check
					// above.
					if(ctl.HeroData.QhLevel == ctl.heroSpec.BreakLvLimit){
						UIManager.Instance.popErrorDlg("ui.hero.qhLevel.is.highest");
					}else if (ctl.HeroData.Star != 5){
						UIManager.Instance.popErrorDlg("ui.hero.star.is.not.hightest");
					}
				}
		}
	}
}
