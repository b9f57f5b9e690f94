/*
 * Opens the hotel hero summon popup: a click pushes a Game.PopUI event for UIPubHeroSummon from
 * the Home bundle to the home root object, with no extra parameters.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;

/// <summary>
/// 前往旅馆英雄召唤委托
/// </summary>
public class HotelSummonHeroDelegate : UIDelegate
{
    public void onClick(GameObject obj)
    {
        GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
        evt.Param.Add("uiName", "UIPubHeroSummon");
        evt.Param.Add("bundleName", "Home");
        EventManager.Instance.pushEvent(evt, homeRoot);
    }
}
