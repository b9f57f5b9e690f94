/*
 * Closes every open UI, then sends a Game.PopUI event to the home root asking for the
 * UIPubHeroExtraction screen from the Home bundle.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using UnityEngine;
using FennoDex.UI;

public class SummonOneHeroDelegate : UIDelegate
{
    public void onClick(GameObject obj)
    {
        UIManager.Instance.popAllUI();
        GameObject homeGameObj = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        GameEvent popEvent = LuaUtil.createGameEvent("Game.PopUI");
        popEvent.Param.Add("uiName", "UIPubHeroExtraction");
        popEvent.Param.Add("bundleName", "Home");
        EventManager.Instance.pushEvent(popEvent, homeGameObj);
    }
    
}
