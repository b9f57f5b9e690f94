/*
 * Switches the world map between chapter scenes. When the world controller is on layer 2 or above
 * it loads World-Chapter1, otherwise World-Chapter2, and it does nothing when no world controller
 * is set.
 */
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;
using UnityEngine;

public class SwitchChapterDelegate : UIDelegate
{
    
    /** 本UI所在的根节点 */
    public UIWorldController uiRootCtrl;

    private int nextChapter;

    public void onClick(GameObject obj)
    {
        if (uiRootCtrl.worldCtrl == null)
        {
            return;
        }

        // Example: curLayer 3 gives "World-Chapter1" and curLayer 1 gives "World-Chapter2".
        if(uiRootCtrl.worldCtrl.curLayer >= 2)
        {
            nextChapter = 1;
        }
        else
        {
            nextChapter = 2;
        }
        
        GameEvent sceneEvent = LuaUtil.createGameEvent("Game.SwitchScene");
        sceneEvent.Param.Add("sceneName", "World-Chapter" + nextChapter.ToString());
        EventManager.Instance.pushEventAndExcute(sceneEvent, FennoDexApplication.Instance.gameObject);
    }
}
