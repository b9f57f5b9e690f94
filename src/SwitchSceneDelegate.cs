/*
 * Closes all UI and switches between the Home and World scenes. From Home it goes to World and
 * from World to Home; for any other or missing current_scene value it goes to Home.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

/// <summary>
/// 场景切换功能代理
/// </summary>
public class SwitchSceneDelegate : UIDelegate
{
    public void onClick(GameObject obj)
    {
        string sceneName = FennoDexApplication.Instance.Variables["current_scene"] as string;

        string toScene = "Home";
        if (sceneName == "Home")
        {
            toScene = "World";
        }
        if (sceneName == "World")
        {
            toScene = "Home";
        }
        UIManager.Instance.popAllUI();
        GameEvent sceneEvent = LuaUtil.createGameEvent("Game.SwitchScene");
        sceneEvent.Param.Add("sceneName", toScene);
        // The scene event runs at once through pushEventAndExcute on the application's game
        // object.
        EventManager.Instance.pushEventAndExcute(sceneEvent, FennoDexApplication.Instance.gameObject);
    }
}
