/*
 * Keeps the camera locked on one axis to a scene object as a NewbFSM step, and ends the step when
 * that object goes away. processImpl finds the object and the current scene's camera once, and run
 * then copies the object's position into the camera on each call.
 */
using System;
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.StateMachine;
using FennoDex.UI;
using FennoDex.Util;

public class NewbStepCameraFollow : NewbStep
{
    private string targetPath;
    private string followDirection;
    private Transform target;
    private Transform cameraTransform;
    private Transform targetParent;
    private int targetId;
    private string targetName;
    private bool sw;

    public NewbStepCameraFollow(INewb s, NewbFSM fsm) : base(s, fsm)
	{
        // Param[0] is the GameObject.Find path of the object to follow; Param[1] picks the axis,
        // "x" or "y".
        targetPath = s.Param[0];
        followDirection = s.Param[1];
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
        // TriggerType 3 with TriggerParam[0] "Waiting" starts once the waiting UI is hidden,
        // checked on every run.
        if(triggerType == 3 && spec.TriggerParam[0].Equals("Waiting") && !UIManager.waiting.isShow)
        {
            processImpl();
        }
        if (sw)
        {
             Transform go = targetParent != null ? targetParent.FindChild(targetName) : target;
            // Identity is checked by name under the old parent (or the target itself when it has
            // none) plus instance id, so a new object with the same name still ends the step.
            if (go == null || go.gameObject.GetInstanceID() != targetId)
            {
                fsm.executeNextStep(true);
                return;
            }

            // Only the chosen axis takes the target position, in the camera parent's local space;
            // any other value follows nothing but still ends the step when the target goes.
            if (followDirection.Equals("x"))
            {
                Vector3 temp = cameraTransform.parent.InverseTransformPoint(target.position);
                cameraTransform.localPosition = new Vector3(temp.x, cameraTransform.localPosition.y, cameraTransform.localPosition.z);
            }
            else if (followDirection.Equals("y"))
            {
                Vector3 temp = cameraTransform.parent.InverseTransformPoint(target.position);
                cameraTransform.localPosition = new Vector3(cameraTransform.localPosition.x, temp.y, cameraTransform.localPosition.z);
            }
        }
    }

    public override void processEvent(NewbFSM.NewbEvent eve)
    {
        base.processEvent(eve);
        // An event whose number equals TriggerType starts following.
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
        // Runs once; later triggers do nothing.
        if (!sw)
        {
            // sw is set even when the target is missing. In that case targetParent stays null and
            // the next frame ends the step.
            sw = true;
            string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
            GameObject curScenceRoot = FennoDexApplication.Instance.Variables[curScene + "Root"] as GameObject;
            SceneController controller = curScenceRoot.GetComponent<SceneController>();
            // The camera comes from the SceneController on the current scene's "Root" variable.
            cameraTransform = controller.cameraTrans;

            GameObject go = GameObject.Find(targetPath);
            if (go != null)
            {
                target = go.transform;
                targetId = target.gameObject.GetInstanceID();
                targetName = target.gameObject.name;
                targetParent = target.parent;
            }
        }
    }
}
