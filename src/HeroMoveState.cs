/*
 * The MOVE hero state hands movement to a "Game.MoveTo" event: onEnter clears the hero's
 * ActionProcessor and pushes the event for the hero's object, while run and onExit do nothing.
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

public class HeroMoveState : HeroState
{
	public HeroMoveState()
		: base()
	{
		name = "MOVE";
	}
	
	public override void onEnter()
	{
		var ctrl = fsm.ctrl;
		ctrl.gameObject.GetComponent<ActionProcessor>().reset();
		
		GameEvent gameEvent = LuaUtil.createGameEvent("Game.MoveTo");
		gameEvent.Param.Add("roleCtrl", fsm.ctrl);
		var targetPos = (Vector3)param["position"];
		// param "position" is in world space, and the event gets it relative to the hero's parent.
		targetPos = ctrl.transform.parent.InverseTransformPoint(targetPos);
		gameEvent.Param.Add("targetPos", targetPos);
		EventManager.Instance.pushEventAndExcute(gameEvent, ctrl.gameObject);
	}
	
	public override void run()
	{
	}
	
	public override void onExit()
	{
	}
}
