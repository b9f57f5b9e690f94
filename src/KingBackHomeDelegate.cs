/*
 * Returns to the Home scene by pushing a Game.SwitchScene event with sceneName Home and executing
 * it at once on the application object.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;

public class KingBackHomeDelegate: UIDelegate
{
    public void onClick(GameObject obj)
    {

        GameEvent evt = LuaUtil.createGameEvent("Game.SwitchScene");
        evt.Param.Add("sceneName", "Home");
        EventManager.Instance.pushEventAndExcute(evt, FennoDexApplication.Instance.gameObject);

    }
}
