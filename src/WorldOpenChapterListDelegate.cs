/*
 * Opens the world chapter list by pushing a Game.PopUI event to the application object, naming the
 * UIWorldChapter UI from the World bundle.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using UnityEngine;

//地图场景，打开切换章节按钮
public class WorldOpenChapterListDelegate : UIDelegate
{
    //章按钮
    public WorldOpenChapterListDelegate()
        : base()
    {
    }

    override public void onClick(GameObject obj)
    {

        GameEvent popChapterListEvent = LuaUtil.createGameEvent("Game.PopUI");
        popChapterListEvent.Param.Add("uiName", "UIWorldChapter");
        popChapterListEvent.Param.Add("bundleName", "World");
        EventManager.Instance.pushEvent(popChapterListEvent, FennoDexApplication.Instance.gameObject);
    }

}
