/*
 * Plays a hero's hit reaction in a PVE battle. On entry it faces the monster and resets the action
 * processor. It plays "jifei" if the hero is the current enemy target and "jitui" otherwise. For
 * about 0.3 s, run keeps the hero inside the move rectangle and pushes Job 1 heroes, other than
 * the enemy target, away from the monster at 1380 units per second. The "over" or "jifei"
 * animation event pops the state.
 */
using UnityEngine;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Event;


/////////////////////////////////////////////////////////////////////////////
///
///   BattleHeroBeAttackedState
///   
/////////////////////////////////////////////////////////////////////////////
public class BattleHeroBeAttackedState : HeroState
{
	private float speed = 1380f;
	private float timer;
	private Transform roleTrans;
	private BattlePVEController battleCtrl;
	private Rect limitRect;

	private HeroController Hero;

	public BattleHeroBeAttackedState ()
	{	
		name = "BEATTACKED";
	}

	public override void onEnter ()
	{
		timer = 0f;
		roleTrans = fsm.ctrl.transform;
		battleCtrl = fsm.ctrl.ctrlRoot as BattlePVEController;
		limitRect = battleCtrl.heroMoveRect;

		Hero = battleCtrl.monsterCtrl.curTargetCtrl as HeroController;

		Vector3 heroPos = roleTrans.position;
		Vector3 enemyPos = battleCtrl.monsterCtrl.transform.position;
		if (heroPos.x < enemyPos.x) {
			fsm.ctrl.turnRight();
		} else if (heroPos.x>enemyPos.x) {
			fsm.ctrl.turnLeft();     
		}
		fsm.ctrl.gameObject.GetComponent<FennoDex.Action.ActionProcessor>().reset();
		if (battleCtrl.curEnemyTarget.spec.Id == fsm.ctrl.spec.Id) {
            fsm.ctrl.setBaseAnimation("jifei", 1);
		} else {
            fsm.ctrl.setBaseAnimation("jitui", 1);
		}
	}

	public override void run ()
	{
		// Movement stops after 0.3 s of accumulated time, but the state stays active until an
		// animation event pops it.
		if (timer >= 0.3f) {
			return;
		}
		timer += Time.deltaTime;

		if (!limitRect.Contains (roleTrans.position)) {
			Vector3 pos = roleTrans.position;
			// Clamps with a 1-unit inset, so the next frame's Contains check passes.
			roleTrans.position = new Vector3 (Mathf.Clamp (pos.x, limitRect.xMin+1, limitRect.xMax-1), Mathf.Clamp (pos.y, limitRect.yMin+1, limitRect.yMax-1), roleTrans.position.z);
		} else if (fsm.ctrl.spec.Job == 1) {
			if (!fsm.ctrl.spec.Id.Equals (battleCtrl.curEnemyTarget.spec.Id)) {
				BattlePVEController pveCtrl = battleCtrl;

				// Direction from the monster to the hero, so the hero is pushed away from the
				// monster.
				Vector2 dir = (roleTrans.transform.position - pveCtrl.monsterCtrl.transform.position).normalized;
				roleTrans.Translate (dir.x * Time.deltaTime * speed, dir.y *Time.deltaTime * speed, 0);
			}
		}
	} 

	public override void onExit ()
	{

	}


	public override void handleAnimationEvent (string eve)
	{
		if (eve.Equals ("over")) {

			fsm.ctrl.popState (name);  
		}

		if (eve.Equals ("jifei")) {

			fsm.ctrl.popState (name); 
		}
	}

}
