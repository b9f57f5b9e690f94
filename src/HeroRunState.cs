/*
 * Moves the hero in a straight line toward param "position" at a fixed speed each frame, then pops
 * itself on arrival. onEnter fixes the direction once, faces the hero toward the target, and
 * starts the walk animation, the looped run sound and the smoke, which onExit stops. On arrival,
 * an assisting HomeHeroController whose dungeon FightState is not 1 clears its states and pushes
 * GO_HOME to its parent's position instead of popping.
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

public class HeroRunState : HeroState
{
	private Transform roleTrans = null;
	
	private Vector3 targetPos;
	
	private Vector2 moveDirection;
	
	/// <summary>
	/// Speed is in world units per second. A "newSpeed" entry replaces it, and since onEnter does
	/// not reset it, the new speed stays if this object is entered again.
	/// </summary>
	private float speed = 240;
	
	public HeroRunState()
		: base()
	{
		name = "RUN";
	}
	
	public override void onEnter()
	{
		targetPos = (Vector3)param["position"];
		roleTrans = fsm.ctrl.transform;
		
		if(param.ContainsKey("newSpeed"))
		{
			speed = (float)param["newSpeed"];
		}
		
		// Only x and y count; the target's z is ignored. When x is equal, the facing is left
		// unchanged.
		moveDirection = (Vector2)targetPos - (Vector2)roleTrans.position;
		moveDirection = moveDirection.normalized;
		if(roleTrans.position.x < targetPos.x)
		{
			fsm.ctrl.turnRight();
		}
		else if(roleTrans.position.x > targetPos.x)
		{
			fsm.ctrl.turnLeft();
		}
		
		((Component)fsm.ctrl).gameObject.GetComponent<ActionProcessor>().reset();
		fsm.ctrl.setBaseAnimation("walk", 3f);
		
		// 开启跑步音效
		fsm.ctrl.playSound("Move-1", true);
		
		// 开启跑步烟雾
		fsm.ctrl.playRunSmoke();
	}
	
	public override void run()
	{
		roleTrans.Translate(moveDirection.x * Time.deltaTime * speed,
			moveDirection.y * Time.deltaTime * speed, 0);
		
		State curState = fsm.ctrl.getCurState();
		
		Vector3 curPos = roleTrans.position;
		// The dot product is 0 or less once the hero has reached or passed the target along
		// moveDirection. For example, moving right with the target at x 100 and the hero at 103
		// gives -3, so an overshoot within one frame is snapped back to the target.
		if(Vector2.Dot(targetPos - curPos, moveDirection) <= 0)
		{
			roleTrans.position = new Vector3(targetPos.x, targetPos.y, roleTrans.position.z);
			
			if (fsm.ctrl is HomeHeroController) {
				HomeHeroController hmCtrl = fsm.ctrl as HomeHeroController;
				if (hmCtrl.isAssist && hmCtrl.curDungeonData.FightState != 1) {
					// 队员移动, 找不到攻击对象
					hmCtrl.clearState();
					var param = State.createParam();
					param.Add("position", hmCtrl.transform.parent.position);
					hmCtrl.pushState("GO_HOME", param);
					return;
				}
			}
			
			fsm.ctrl.popState(name);
		}
	}
	
	public override void onExit()
	{
		fsm.ctrl.stopSound();
		fsm.ctrl.stopRunSmoke();
	}
}
