/*
 * Eases the camera along one axis toward a scene object as a NewbFSM step, and ends the step once
 * the camera is within one unit of it. Starting works as in NewbStepCameraFollow. After
 * processImpl has found the target and the camera, each run either ends the step or moves the
 * camera part of the remaining distance.
 */
using System;
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.StateMachine;
using FennoDex.UI;
using FennoDex.Util;

public class NewbStepCameraMoved : NewbStep
{
    private string targetPath;
    private string followDirection;
    private Transform target;
    private Transform cameraTransform;
    private int moveSpeed;
    private Vector3 pos;
    private bool sw;

    public NewbStepCameraMoved(INewb s, NewbFSM fsm) : base(s, fsm)
	{
        targetPath = s.Param[0];
        followDirection = s.Param[1];
        // Param[2] must be an integer, since int.Parse throws otherwise; it scales the Lerp factor
        // on each call.
        moveSpeed = int.Parse(s.Param[2]);
	}

    public override void onEnter()
    {
        base.onEnter();
    }

    public override void run()
    {
        base.run();
        if (!canBeRun)
        {
            return;
        }
        if(triggerType == 0)
        {
            processImpl();
        }
        if(triggerType == 3 && spec.TriggerParam[0].Equals("Waiting") && !UIManager.waiting.isShow)
        {
            processImpl();
        }
        if (sw)
        {


            // A target that was not found when the step started ends the step, as in
            // NewbStepCameraFollow.
            if (target == null)
            {
                fsm.executeNextStep(true);
                return;
            }
            // The target in the camera parent's local space, matching localPosition.
            pos = cameraTransform.parent.InverseTransformPoint(target.position);
            if (followDirection.Equals("x"))
            {
                // pos is set from the target before this check, so the step ends only once the
                // camera is near the target.
                if (cameraTransform.localPosition.x > pos.x - 1 && cameraTransform.localPosition.x < pos.x + 1)
                {
                    fsm.executeNextStep(true);
                    return;
                }
            }
            if (followDirection.Equals("y"))
            {
                if (cameraTransform.localPosition.y > pos.y - 1 && cameraTransform.localPosition.y < pos.y + 1)
                {
                    fsm.executeNextStep(true);
                    return;
                }
            }
            // The Lerp factor is moveSpeed times scaled deltaTime, and Lerp clamps it to 1.
            // Example: moveSpeed 5 with 0.02 s frames closes 10 percent per call, so a gap of 20
            // drops below 1 after 29 calls. With timeScale 0 nothing moves, and any axis other
            // than "x" or "y" neither moves nor ends here.
            if (followDirection.Equals("x"))
            {
                pos = cameraTransform.parent.InverseTransformPoint(target.position);
                cameraTransform.localPosition = new Vector3(Mathf.Lerp(cameraTransform.localPosition.x, pos.x, moveSpeed * Time.deltaTime), cameraTransform.localPosition.y, cameraTransform.localPosition.z);
            }
            else if (followDirection.Equals("y"))
            {
                pos = cameraTransform.parent.InverseTransformPoint(target.position);
                cameraTransform.localPosition = new Vector3(cameraTransform.localPosition.x, Mathf.Lerp(cameraTransform.localPosition.y, pos.y, moveSpeed * Time.deltaTime), cameraTransform.localPosition.z);
            }
        }
    }

    public override void processEvent(NewbFSM.NewbEvent eve)
    {
        base.processEvent(eve);
        // Starts on an event whose number equals TriggerType.
        if (triggerType != 0 && triggerType == (int)eve.type)
        {
            processImpl();
        }
    }

    public override void onExit()
    {
        base.onExit();
    }

    private void processImpl()
    {
        // Runs once and keeps only the target, so a target destroyed later ends the step through
        // the null check in run.
        if (!sw)
        {
            sw = true;
            string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
            GameObject curScenceRoot = FennoDexApplication.Instance.Variables[curScene + "Root"] as GameObject;
            SceneController controller = curScenceRoot.GetComponent<SceneController>();
            cameraTransform = controller.cameraTrans;

            GameObject go = GameObject.Find(targetPath);
            if (go != null)
            {
                target = go.transform;
            }
        }
    }
}
