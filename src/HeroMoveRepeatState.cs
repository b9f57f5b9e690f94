/*
 * A HeroState named MOVE_REPEAT. On entry it resets the hero's ActionProcessor and fires
 * Game.MoveRepeat with the hero controller and two endpoints, pos1 and pos2, taken from the param
 * entries position_1 and position_2. run and onExit do nothing, so the movement is left entirely
 * to the event.
 */
using FennoDex.StateMachine;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Action;
using FennoDex.Log;
using FennoDex.Resource;

using com.model.bean.game.spec;

using UnityEngine;

public class HeroMoveRepeatState : HeroState
{
	public HeroMoveRepeatState()
		: base()
	{
		name = "MOVE_REPEAT";
	}
	
	public override void onEnter()
	{
		var ctrl = fsm.ctrl;
		ctrl.gameObject.GetComponent<ActionProcessor>().reset();
		
		GameEvent gameEvent = LuaUtil.createGameEvent("Game.MoveRepeat");
		gameEvent.Param.Add("roleCtrl", fsm.ctrl);
		// Both endpoints arrive in world space and are each converted to parent-local space before
		// being sent.
		var targetPos = (Vector3)param["position_1"];
		targetPos = ctrl.transform.parent.InverseTransformPoint(targetPos);
		gameEvent.Param.Add("pos1", targetPos);
		
		targetPos = (Vector3)param["position_2"];
		targetPos = ctrl.transform.parent.InverseTransformPoint(targetPos);
		gameEvent.Param.Add("pos2", targetPos);
		EventManager.Instance.pushEventAndExcute(gameEvent, ctrl.gameObject);
	}
	
	public override void run()
	{
	}
	
	/// <summary>
	/// Nothing is stopped on exit because, unlike GO_HOME, this state starts no sound or smoke.
	/// </summary>
	public override void onExit()
	{
	}
}
