/*
 * Moves the home camera to the bottom view: a click replaces any current camera state with a new
 * CameraBottomState, and Update then runs that state once per frame.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.StateMachine;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Util;
using com.model.thrift.game;

public class BottomDungeonDelegate:UIDelegate
{
    /// <summary>
    /// Stays false until the first click, so Update does not touch ctrl before ctrl is set; in this
    /// class it is only ever set to true.
    /// </summary>
    private bool hScroll = false; 
    private float bottomAnchor;
    private float zongY;
    private float moveY;
    private float cameraX;

    private HomeController ctrl;


    private Vector3 newpos = new Vector3();

    public BottomDungeonDelegate()
    {

    }

    public void onClick(GameObject obj)
    {

        GameObject homeObject = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        
        ctrl = homeObject.GetComponent<HomeController>();
 
        if (ctrl.cameraInst.fsm.getCurState() != null)
        {
            ctrl.cameraInst.fsm.clearState();
        }
        CameraBottomState state = new CameraBottomState();
        ctrl.cameraInst.fsm.pushState(state,true);
        
        hScroll = true;
    }
    private void Update()
    {
        if (hScroll)
        {
            // Runs only while the camera's current state is a CameraBottomState; once another
            // state takes over, the cast yields null and nothing runs.
            CameraBottomState state = ctrl.cameraInst.fsm.getCurState() as CameraBottomState;
            if (state != null)
            {
                state.run();
            }

        }
    }
}
