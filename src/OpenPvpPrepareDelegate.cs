/*
 * Opens the "UIPvpzhenrong-1" screen from the PvpScene bundle by pushing "Game.PopUI" at the root
 * field rather than at "PvpSceneRoot".
 */
using FennoDex.Event;
using FennoDex.Delegate;
using FennoDex.Util;
using UnityEngine;
using FennoDex.Application;
public class OpenPvpPrepareDelegate : UIDelegate
{
    public GameObject root;

    public void onClick(GameObject obj)
    {
        GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
        e.Param.Add("uiName", "UIPvpzhenrong-1");
        e.Param.Add("bundleName", "PvpScene");
        EventManager.Instance.pushEvent(e, root);
	}
}
