/*
 * Switches the home camera to the dungeon view. A click pushes a CameraIdleDungeon state onto the
 * home camera's state machine, and Update then calls run on it each frame while it is the current
 * state.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.StateMachine;

/// <summary>
/// 切换到地下城镜头委托
/// </summary>
public class IdleDungeonDelegate : UIDelegate
{

    private Vector3 newpos = new Vector3();

    private bool hScroll = false;
    private float bottomAnchor;
    private float zongY;
    private float moveY;
    private float cameraX;
    private HomeController ctrl;

    public void onClick(GameObject obj)
    {
        GameObject sceneRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        ctrl = sceneRoot.GetComponent<HomeController>();
        // Unlike the shop delegate, this does not clear the current camera state before the push.
        CameraIdleDungeon state = new CameraIdleDungeon();
        ctrl.cameraInst.fsm.pushState(state, true);
        hScroll = true;
    }

    void Update()
    {
        if (hScroll)
        {
            CameraIdleDungeon s = ctrl.cameraInst.fsm.getCurState() as CameraIdleDungeon;
            if (s != null)
                s.run();
        }
    }
}
