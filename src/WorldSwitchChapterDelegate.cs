/*
 * Switches the world map to the chapter of the tapped list entry. A locked chapter shows an error,
 * and choosing the chapter already shown does nothing. Any other chapter updates CurDungeonId,
 * reloads the World scene through a Game.SwitchScene event and closes all open UI.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using com.model.bean.game.spec;
using com.model.thrift.game;

//世界地图-》切换章节。 地图场景，切换章节按钮
public class WorldSwitchChapterDelegate : UIDelegate
{

    public UIWorldChapterItemController uiRootCtrl;

    override public void onClick(GameObject obj)
    {
        GameObject worldRoot = FennoDexApplication.Instance.Variables["WorldRoot"] as GameObject;
        WorldController ctrl = worldRoot.GetComponent<WorldController>();

        if (uiRootCtrl.isLocked)
        {
            UIManager.Instance.popErrorDlg("ui.error.chapter is locked");
        }
        else
        {


            // The loop has no break, so when several dungeons share the chapter's layer the last
            // one in DungeonList sets CurDungeonId; if none match, the earlier value stays.
            if (uiRootCtrl.chapter != ctrl.curLayer)
            {
                // The World scene shows the layer of the dungeon named by CurDungeonId.
                foreach (DDungeon dungeon in FennoDexApplication.Instance.Variables["DungeonList"] as System.Collections.IList)
                    if (FennoDexApplication.getSpecItem<IDungeon>(dungeon.RefId).Layer == uiRootCtrl.chapter)
                        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "CurDungeonId", dungeon.Id_I);
                GameEvent worldSceneEvent = LuaUtil.createGameEvent("Game.SwitchScene");
                worldSceneEvent.Param.Add("sceneName", "World");
                EventManager.Instance.pushEvent(worldSceneEvent, FennoDexApplication.Instance.gameObject);

                UIManager.Instance.popAllUI();
            }
        }

    }


}
