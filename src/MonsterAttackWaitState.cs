/*
 * A monster wait state between attacks. It faces the target, idles, and times a delay of the
 * spec's AttackSpeed plus fixedAttackTime, never less than 0.05 seconds. Leaving range pushes
 * CHASE. Once the delay passes, a ready skill fires unless the monster is silenced; otherwise
 * ATTACK is pushed.
 */
using FennoDex.StateMachine;
using UnityEngine;
using FennoDex.Resource;
using FennoDex.Event;


public class MonsterAttackWaitState : MonsterState
{
	private Transform roleTrans;
	
	private Transform targetTrans;

	private BattlePVEController battleCtrl;

	private BattleHeroController heroCtrl;

	private float delay;
	
	private float timer;

	private float attackRange = 160f;

	public MonsterAttackWaitState ()
	{
		this.name = "ATTACK_WAIT";
	}

	public override void onEnter ()
	{
		battleCtrl = fsm.ctrl.ctrlRoot as BattlePVEController;

		roleTrans = fsm.ctrl.transform;
		targetTrans = fsm.ctrl.curTargetCtrl.transform;
		heroCtrl = fsm.ctrl.curTargetCtrl as BattleHeroController;
		
		Vector3 pos = roleTrans.position;
		Vector3 targetPos = targetTrans.position;
		if(pos.x < targetPos.x) {
			fsm.ctrl.turnRight();
		}
		else if(pos.x > targetPos.x) {
			fsm.ctrl.turnLeft();
		}

		fsm.ctrl.setBaseAnimation("idle",1f);

		delay = fsm.ctrl.spec.AttackSpeed + fsm.ctrl.fixedAttackTime;//符文改变
		delay = delay < 0.05f ? 0.05f : delay;
		timer = 0;
	}

	public override void run ()
	{
		Vector2 position = roleTrans.position;
		Vector2 targetPos1 = targetTrans.position;
		
		Vector2 distance = targetPos1 - position;
		// Out of range means more than 10 units apart vertically or more than attackRange
		// horizontally. The timer still advances in the same frame.
		if(Mathf.Abs(distance.y) > 10f || Mathf.Abs(distance.x) > attackRange){
			fsm.ctrl.pushState("CHASE", null, true);
		}

		timer += Time.deltaTime;
		if(timer > delay)
		{
			if (fsm.ctrl.skillWait && !fsm.ctrl.isScilence) {
				fsm.ctrl.fireSkill();
			}
			else {	
				fsm.ctrl.pushState("ATTACK",null,true);
			}
			return;
		}
	}
	
	public override void onExit ()
	{
	}
}
