/*
 * Returns to the home scene by pushing and running a Game.SwitchScene event with sceneName "Home"
 * on the application's root object.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using UnityEngine;

public class PvpBackHomeDelegate : UIDelegate
{
    public void onClick(GameObject obj)
    {
        GameEvent gameSwitchEvent = LuaUtil.createGameEvent("Game.SwitchScene");
        gameSwitchEvent.Param.Add("sceneName", "Home");

        EventManager.Instance.pushEventAndExcute(gameSwitchEvent, FennoDexApplication.Instance.gameObject);
    }
}
