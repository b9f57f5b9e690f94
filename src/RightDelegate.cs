/*
 * Starts a rightward camera movement on the home screen. onClick replaces any state in the
 * camera's state machine with a new CameraRightState and sets hScroll; from then on Update runs
 * that state every frame while it remains the current state.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.StateMachine;

public class RightDelegate : UIDelegate
{
    /// <summary>
    /// Set once and never cleared here, so Update keeps checking the current state after the
    /// movement ends.
    /// </summary>
    private bool hScroll = false;
    Vector3 newpos = new Vector3();
    float bottomAnchor = -414;
    float zongX;
    float zongY;
     float moveX;
     float moveY;
     float cameraY;
     HomeController ctrl;

     public void onClick(GameObject obj)
    {
        GameObject goo = FennoDex.Application.FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        ctrl = goo.GetComponent<HomeController>();

        if (ctrl.cameraInst.fsm.getCurState()!=null)
        {
            ctrl.cameraInst.fsm.clearState();   
        }
        CameraRightState state = new CameraRightState();
        ctrl.cameraInst.fsm.pushState(state, true);
        hScroll = true;
    }


    private void Update()
    {
        if (hScroll)
        {
            CameraRightState state = ctrl.cameraInst.fsm.getCurState() as CameraRightState;
            if (state != null)
            {
               state.run();   
            }
            

        }
    }
}
