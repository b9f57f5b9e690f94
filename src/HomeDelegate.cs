/*
 * Moves the home camera to the shop view. A click clears any current camera state and pushes a
 * CameraShopState. From then on, Update runs that state each frame while it is the current camera
 * state.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;

/// <summary>
/// 前往商店委托
/// </summary>
public class HomeDelegate : UIDelegate
{
    // camera var
    private float bottomAnchor = -414f; // 底部锚点设置
    private float zongY = 0;
    private float zongX = 0;
    private bool hScroll = false;
    private float moveX = 0;
    private float moveY;
    private float cameraY;
    private Vector3 newpos = new Vector3();
    private HomeController ctrl;

    public void onClick(GameObject obj)
    {
        GameObject sceneRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        ctrl = sceneRoot.GetComponent<HomeController>();

        //Stop other Fsm Event.
        if (ctrl.cameraInst.fsm.getCurState() != null)
        {
            ctrl.cameraInst.fsm.clearState();
        }

        CameraShopState State = new CameraShopState();
        ctrl.cameraInst.fsm.pushState(State, true);
        hScroll = true;
    }

 

    void Update()
    {
        // hScroll is never reset here, so after the first click this check runs every frame, and
        // run is called only while the shop state is current.
        if (hScroll)
        {
            CameraShopState s = ctrl.cameraInst.fsm.getCurState() as CameraShopState;
            if (s != null)
                s.run();
        }
    }
}
