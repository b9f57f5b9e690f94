/*
 * Opens the hero detail popup for the hero shown in a PVP preparation slot by pushing a
 * "Game.PopUI" event at the PVP scene root; a slot with no hero data does nothing.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using System.Collections.Generic;
using UnityEngine;

public class HeroInfoForPvpDelegate : UIDelegate
{
    public UIPvpPrepareItemController itemCtrl;

    public void onClick(GameObject obj)
	{

	    string scene = FennoDexApplication.Instance.Variables["current_scene"] as string;
        Dictionary<string, object> param = new Dictionary<string, object>();
        if (itemCtrl.heroData != null)
        {
        GameObject go = FennoDexApplication.Instance.Variables["PvpSceneRoot"] as GameObject;
        GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
        e.Param.Add("uiName", "UIHeroInfo_now");
        e.Param.Add("bundleName", "Global");
         param["heroData"] = itemCtrl.heroData;
         param["reason"] = "backpack";
         param["index"] = itemCtrl.heroIndex;
         param["showList"] = itemCtrl.showList;
         // Enemy slots pass true here, so the popup is told to offer no operations.
         param["noOperation"] = itemCtrl.isEnemy;
         e.Param.Add("param",param);
        EventManager.Instance.pushEvent(e, go);
        }
	}
}
