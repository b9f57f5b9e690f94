/*
 * Opens the hero detail popup for a soul box head item. When the assigned item controller holds a
 * hero, it pushes a Game.PopUI event for UIHeroInfo_now to the home root with that hero, an empty
 * reason and noOperation set.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;

/// <summary>
/// 魂匣英雄详情委托
/// </summary>
public class HeroInfoForSoulBoxHeroDelegate : UIDelegate
{
    public UISoulBoxHeadItemController itemCtrl;

    public void onClick(GameObject obj)
    {
        string roomname = FennoDexApplication.Instance.Variables["current_scene"] as string;
        Dictionary<string, object> param = new Dictionary<string, object>();
        if (itemCtrl.heroData != null)
        {
            GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
            GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
            evt.Param.Add("uiName", "UIHeroInfo_now");
            evt.Param.Add("bundleName", "Global");
            param["heroData"] = itemCtrl.heroData; 
            // Unlike the building and team paths, no showList or index is passed, only the single
            // hero.
            param["reason"] = string.Empty;
            param["noOperation"] = true;
            evt.Param.Add("param", param);
            EventManager.Instance.pushEvent(evt, homeRoot);
        }
    }
}
