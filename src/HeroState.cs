using FennoDex.StateMachine;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Action;
using FennoDex.Log;
using FennoDex.Resource;

using com.model.bean.game.spec;

using UnityEngine;


/// <summary>
/// Walks toward param["position"] (world space) by firing a Game.MoveTo event; motion is driven by
/// the event, so run() does nothing.
/// </summary>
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
		// The event expects a position local to the hero's parent, so the world point is converted
		// first.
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
	
	public override void onExit()
	{
	}
}

public class HeroRunState : HeroState
{
	private Transform roleTrans = null;
	
	private Vector3 targetPos;
	
	private Vector2 moveDirection;
	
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
		
		// Direction is taken in 2D only, so z of the target never affects heading; if the target
		// equals the start, the normalized vector is zero and the dot test ends the run on the
		// first frame.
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
		// Arrival is detected when the remaining vector no longer points along the travel
		// direction, so an overshoot in one large frame still ends the run; the position is then
		// snapped to the target, keeping the hero's own z.
		if(Vector2.Dot(targetPos - curPos, moveDirection) <= 0)
		{
			roleTrans.position = new Vector3(targetPos.x, targetPos.y, roleTrans.position.z);
			
			if (fsm.ctrl is HomeHeroController) {
				HomeHeroController hmCtrl = fsm.ctrl as HomeHeroController;
				// An assist hero that arrives while FightState is not 1 is sent home to its
				// parent's position instead of simply popping RUN.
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
