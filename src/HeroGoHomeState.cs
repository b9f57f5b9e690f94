/*
 * A HeroState named GO_HOME. On entry it resets the hero's ActionProcessor and fires Game.RunTo
 * toward param["position"], which is converted to the parent's local space. The run sound loops
 * and the run smoke plays while the state lasts, and leaving the state stops both.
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

public class HeroGoHomeState : HeroState
{
	public HeroGoHomeState()
		: base()
	{
		name = "GO_HOME";
	}
	
	public override void onEnter()
	{
		var ctrl = fsm.ctrl;
		// The reset comes before the new event is pushed, so Game.RunTo starts on a freshly reset
		// processor.
		ctrl.gameObject.GetComponent<ActionProcessor>().reset();

		GameEvent gameEvent = LuaUtil.createGameEvent("Game.RunTo");
		gameEvent.Param.Add("roleCtrl", ctrl);
		Vector3 targetPos = (Vector3)param["position"];
		targetPos = ctrl.transform.parent.InverseTransformPoint(targetPos);
		gameEvent.Param.Add("targetPos", targetPos);
		EventManager.Instance.pushEventAndExcute(gameEvent, ctrl.gameObject);

		ctrl.playSound("Move-1", true);
		ctrl.playRunSmoke();
	}
	
	
	public override void run()
	{
	}
	
	public override void onExit()
	{
		var ctrl = fsm.ctrl;
		ctrl.stopSound();
		ctrl.stopRunSmoke();
	}
}
