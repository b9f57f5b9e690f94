/*
 * Patrol state. On entry it resets the monster's actions. It then fires a Game.MoveRepeat event on
 * the monster's GameObject, carrying the controller and two points from param. Both points are
 * converted from world space to the local space of the monster's parent.
 */
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Util;

public class MonsterMoveRepeatState  : MonsterState {

	
	public MonsterMoveRepeatState()
    {
        name = "MOVE_REPEAT";
    }

    public override void onEnter()
    {
		fsm.ctrl.GetComponent<ActionProcessor>().reset();
        GameEvent e = LuaUtil.createGameEvent("Game.MoveRepeat");
        e.Param.Add("roleCtrl", fsm.ctrl);
        Vector3 pos1 = (Vector3)param["position_1"];
		// Needs the monster to have a parent transform; the point is expressed in that parent's
		// local space.
		pos1 = fsm.ctrl.transform.parent.InverseTransformPoint(pos1);
        e.Param.Add("pos1", pos1);
        Vector3 pos2 = (Vector3)param["position_2"];
		pos2 = fsm.ctrl.transform.parent.InverseTransformPoint(pos2);
        e.Param.Add("pos2", pos2);
        EventManager.Instance.pushEventAndExcute(e, fsm.ctrl.gameObject);
    }

    public override void run()
    {
    }

    public override void onExit()
    {
    }
}
