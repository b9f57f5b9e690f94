/*
 * Entrance state: on entry it resets actions and plays chuchang. An "over" event switches to
 * NORMAL, and "zhen" or "zhen2" shakes the camera through the BattlePVEController root.
 */
using UnityEngine;
using FennoDex.Action;

public class MonsterToBeginState : MonsterState {
	private BattlePVEController battleCtrl;
	public MonsterToBeginState()
	{
		name="Begin";
	}
	public override void handleAnimationEvent (string eve)
	{
		int idx = eve.IndexOf("-");
		string head = eve.Substring(0, idx);
		string action = eve.Substring(idx+1);
		if(action.Equals("over")){
			fsm.ctrl.pushState("NORMAL");
		}
		else if(action.Equals("zhen"))
			battleCtrl.shockScreen("CameraShake");
		else if(action.Equals("zhen2")){
			battleCtrl.shockScreen("CameraShake");
		}
	}
	public override void onEnter ()
	{
		fsm.ctrl.GetComponent<ActionProcessor>().reset();
		// If the root is not a BattlePVEController this is null.
		battleCtrl = fsm.ctrl.ctrlRoot as BattlePVEController;
		fsm.ctrl.setBaseAnimation("chuchang",1f);
	}
	public override void run ()
	{
	}
	public override void onExit ()
	{
	}
}
