/*
 * Moves the role in a straight line in local space at a fixed speed toward the position in param,
 * then snaps onto it and pops itself. A home hero acting as assist whose dungeon FightState is not
 * 1 is sent GO_HOME instead. The move sound and run smoke started on entry are stopped on exit.
 */
using System.Collections.Generic;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.StateMachine;
using FennoDex.Util;
using UnityEngine;


public class LocalTransHeroRunState : HeroState
{
	private Transform roleTrans;
	
	private Vector3 targetPos;

	private Vector2 moveDirection;


	/// <summary>
	/// Units per second. A newSpeed entry in param overrides it and must be a boxed float for the
	/// cast to succeed.
	/// </summary>
	private float speed = 240f;

	public LocalTransHeroRunState ()
	{
		this.name = "LOCALRUN";
	}
	
	public override void onEnter ()
	{
		targetPos = (Vector3)param["position"];
		roleTrans = fsm.ctrl.transform;

		if(param.ContainsKey("newSpeed")){
			speed = (float)param["newSpeed"];

		}
		// The direction is fixed on entry, so a target that moves later is not followed.
		moveDirection = ((Vector2)targetPos - (Vector2)roleTrans.localPosition).normalized;

		if (roleTrans.localPosition.x < targetPos.x) {
			fsm.ctrl.turnRight();
		}
		else if (roleTrans.localPosition.x > targetPos.x) {
			fsm.ctrl.turnLeft();
		}
		fsm.ctrl.gameObject.GetComponent<ActionProcessor>().reset();
		fsm.ctrl.setBaseAnimation("walk", 3f);
		
		fsm.ctrl.playSound("Move-1",true);
		fsm.ctrl.playRunSmoke();
	}

	public override void run ()
	{
		roleTrans.Translate(moveDirection.x * Time.deltaTime * speed, moveDirection.y * Time.deltaTime * speed, 0f);
		
		State curState = fsm.ctrl.getCurState ();
		
		Vector3 curPos = roleTrans.localPosition;

		// Once the remaining offset points against the direction, the last step reached or passed
		// the target. For example, a role 2 units short that steps 4 ends 2 past and is snapped
		// back.
		if(Vector2.Dot(targetPos - curPos,moveDirection) <= 0){
			roleTrans.localPosition = new Vector3(targetPos.x,targetPos.y,roleTrans.localPosition.z);

			if(fsm.ctrl is HomeHeroController){
				HomeHeroController homeHeroCtrl = fsm.ctrl as HomeHeroController;
				if(homeHeroCtrl.isAssist && homeHeroCtrl.curDungeonData.FightState != 1){
					homeHeroCtrl.clearState();
					Dictionary<string,object> go_param = State.createParam();
					go_param.Add("position", homeHeroCtrl.transform.parent.position);
					homeHeroCtrl.pushState("GO_HOME", go_param, true);
					return ;
				}
			}

			fsm.ctrl.popState(name);
		}
	}
	
	public override void onExit ()
	{
		fsm.ctrl.stopSound();
		fsm.ctrl.stopRunSmoke();
	}
}
