/*
 * Walks the hero toward the home door along x only. It converts the door's position into the
 * parent's local space, keeps the current y and z, and asks Game.RunTo to move there. It loops the
 * move sound and run smoke on entry, and onExit stops both.
 */
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.StateMachine;
using FennoDex.Util;
using UnityEngine;


public class HomeHeroGoDungeonState : HeroState
{
	public HomeHeroGoDungeonState ()
	{
		this.name = "GO_DUNGEON";
	}
	
	public override void onEnter ()
	{
		fsm.ctrl.gameObject.GetComponent<ActionProcessor>().reset();
		HomeController homeCtrl = fsm.ctrl.ctrlRoot as HomeController;
		
		Vector3 doorPos = fsm.ctrl.transform.parent.InverseTransformPoint(homeCtrl.door.transform.position);
		
		//先做水平方向移动
		Vector3 curPos = fsm.ctrl.transform.localPosition;
		Vector3 targetPos = new Vector3(doorPos.x,curPos.y,curPos.z);
		
		GameEvent e = LuaUtil.createGameEvent("Game.RunTo");
		e.Param.Add("roleCtrl",fsm.ctrl);
		e.Param.Add("targetPos",targetPos);
		EventManager.Instance.pushEventAndExcute(e,fsm.ctrl.gameObject);
		
		fsm.ctrl.playSound("Move-1",true);
		fsm.ctrl.playRunSmoke();
	}

	public override void run ()
	{
		
	}
	
	public override void onExit ()
	{
		fsm.ctrl.stopSound();
		fsm.ctrl.stopRunSmoke();
	}
}
