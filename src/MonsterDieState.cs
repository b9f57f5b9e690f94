/*
 * Death state for a monster. On entry it resets the monster's actions. If the controller has no
 * ctrlRoot, it unloads the controller and replaces the avatar with a baoxiang instance, setting
 * curBattle[2] to 0. Otherwise it clears buffs and plays die. run fades the avatar's alpha from 1
 * to 0.
 */
using UnityEngine;
using FennoDex.Action;
using FennoDex.Util;

public class MonsterDieState : MonsterState
{
	private Color _avatorColor = Color.gray;
	private float colorFloat=1f;
	public Color avatorColor {
		get {
			return _avatorColor;
		}
		set {
			_avatorColor = value;
		}
	}
	public MonsterDieState()
	{
		name = "DIE";
	}
	
	public override void handleAnimationEvent (string eve)
	{
		// Events must contain "-"; otherwise IndexOf gives -1 and Substring throws.
		int idx = eve.IndexOf("-");
		string head = eve.Substring(0, idx);
		string action = eve.Substring(idx+1);	
		if(head.Equals("die")&&action.Equals("over")){
			if(fsm.ctrl.ctrlRoot==null){
				return;
			}
		}
	}
	
	public override void onEnter ()
	{
		fsm.ctrl.GetComponent<ActionProcessor>().reset();
		if(fsm.ctrl.ctrlRoot==null){
			fsm.ctrl.unload();
			// Assumes any controller without ctrlRoot is a HomeMonsterController.
			HomeMonsterController hmc=fsm.ctrl as HomeMonsterController;
			fsm.ctrl.avator= GameObject.Instantiate(hmc.baoxiang) as GameObject;
			LuaUtil.initGameObject(fsm.ctrl.avator,fsm.ctrl.transform,"baoxiang");
			hmc.curBattle[2]=0;
		}
		else
		{
			fsm.ctrl.removeAllBuff();
			fsm.ctrl.avatorCtrl.reset();
			fsm.ctrl.setBaseAnimation("die",1f);
		}
	}
	
	public override void run ()
	{
		// Alpha drops by deltaTime each frame, so it reaches 0 after about one second and then
		// stays there.
		if(colorFloat>0)
		{
			colorFloat-=Time.deltaTime;
		}
		else if(colorFloat<=0)
		{
			colorFloat=0;
		}
		fsm.ctrl.avatorCtrl.setAvatorColor(fsm.ctrl.avator,new Color(1f,1f,1f,colorFloat));
	}
	
	public override void onExit ()
	{
	}
}
