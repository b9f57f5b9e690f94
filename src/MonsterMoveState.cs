/*
 * Move state: on entry it resets the monster's actions and fires a Game.MoveTo event on the
 * monster carrying the controller and the target position.
 */
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Util;

public class MonsterMoveState : MonsterState
{
    public MonsterMoveState()
    {
        name = "MOVE";
    }

    public override void onEnter()
    {
		fsm.ctrl.GetComponent<ActionProcessor>().reset();
        GameEvent e = LuaUtil.createGameEvent("Game.MoveTo");
        e.Param.Add("roleCtrl", fsm.ctrl);
        Vector3 pos = (Vector3)param["position"];
		// World position from param, turned into the parent's local space before it is sent.
		pos = fsm.ctrl.transform.parent.InverseTransformPoint(pos);
        e.Param.Add("targetPos", pos);
        EventManager.Instance.pushEventAndExcute(e, fsm.ctrl.gameObject);
    }

    public override void run()
    {
    }

    public override void onExit()
    {
    }
}
