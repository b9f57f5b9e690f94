/*
 * Keeps a battle hero idle between attacks. On entry it faces the target, picks a random chase
 * tolerance and computes the wait from the hero's attack speed. Each frame, run advances a timer.
 * Once the timer passes the wait, the hero either lets the battle controller fire an automatic
 * skill or pushes CYCLE_SKILL, SING or ATTACK. Before then it pushes CHASE when the hero drifts
 * too far: arena PVP measures x distance against attack ranges, and other battles measure 2D
 * distance to a clamped chase target.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.StateMachine;
using FennoDex.Application;
using FennoDex.Event;
using com.model.bean.game.spec;

/////////////////////////////////////////////////////////////////////////////
///
///  BattleHeroAttackWaitState
///
/////////////////////////////////////////////////////////////////////////////
public class BattleHeroAttackWaitState : HeroState
{
	private BattleController battleCtrl;
	private BattleHeroController heroCtrl;
	private RoleController targetCtrl;
	private Transform roleTrans;
	private Transform targetTrans;
	/// <summary>
	/// Random tolerance set in onEnter: 40–80 units for Job 1 and 50–150 for other jobs. Outside
	/// arena PVP, run pushes CHASE when the distance to the clamped chase target exceeds it.
	/// </summary>
	private float chaseDistance;
	/// <summary>
	/// Assigned only outside arena PVP, and run reads it only in that branch.
	/// </summary>
	private Rect limitRect;

	private float attackRate = 0.7f;
	/// <summary>
	/// Arena-only horizontal ranges. Run adds 10 units of slack for melee and 30 for remote, so
	/// CHASE starts beyond 150 or 480 units of x distance.
	/// </summary>
	private float meleeAttackRange = 140.0f;
	private float remoteAttackRange = 450.0f;

	private float delay;
	private float timer;

	public BattleHeroAttackWaitState ()
	{
		name = "ATTACK_WAIT";
	}

	public override void onEnter ()
	{
		battleCtrl = fsm.ctrl.ctrlRoot as BattleController;
		heroCtrl = fsm.ctrl as BattleHeroController;
		targetCtrl = fsm.ctrl.curTargetCtrl;

		roleTrans = fsm.ctrl.transform;
		if (heroCtrl.isEnemy)
			targetTrans = battleCtrl.curEnemyTarget.transform;
		else
			targetTrans = battleCtrl.curTeamTarget.transform;

		if (heroCtrl.spec.Job == 1) {
			chaseDistance = Random.Range (40.0f, 80.0f);
		} else {
			chaseDistance = Random.Range (50.0f, 150.0f);
		}

		if (battleCtrl.battleType != BattleType.BT_PVP_ARENA) {
			Vector3 primaryPos = roleTrans.position;
			Vector3 targetPos = targetTrans.position;
			if (primaryPos.x < targetPos.x) {
				fsm.ctrl.turnRight ();
			} else if (primaryPos.x > targetPos.x) {
				fsm.ctrl.turnLeft ();     
			}
			limitRect = battleCtrl.heroMoveRect;
		}

		float fastScale = 1.0f;
		// Non-Job-1 heroes whose curBattle[3] is below normalExpand wait five times longer,
		// because dividing by 0.2 multiplies the delay by 5. For example, (1.0 + 0.2) / 0.2 = 6
		// seconds.
		if (heroCtrl.spec.Job != 1 && heroCtrl.curBattle [3] < heroCtrl.normalExpand) {
			fastScale = 0.2f;
		}
        fsm.ctrl.setBaseAnimation("idle", 1f);

		delay = (heroCtrl.spec.AttackSpeed+heroCtrl.fixedAttackTime) / fastScale;
		// Floor of 0.05 s, so a zero or negative sum still gives a short positive wait.
		delay = delay < 0.05f ? 0.05f : delay;
		timer = 0.0f;
	}

	public override void run ()
	{
		timer += Time.deltaTime;
		if (timer > delay) {
			// When autoFireSkill returns true, the battle controller has acted; otherwise the hero
			// chooses its own action.
			if (!battleCtrl.autoFireSkill (heroCtrl)) {
				if (heroCtrl.isCycleSkillReady) {
                    string skillId = FennoDex.Util.LuaUtil.releaseAwakenSkill(heroCtrl.data);
					// A null, "null" or empty id means no awaken skill, so the ready flag is
					// cleared and a normal action follows.
					if (skillId != null && !skillId.Equals ("null") && !skillId.Equals(string.Empty)) {
						Dictionary<string, object> param = State.createParam ();
						param.Add ("skillId", skillId);
						heroCtrl.pushState ("CYCLE_SKILL", param, true);
						return;
					}
					heroCtrl.isCycleSkillReady = false;
				}
				// Non-Job-1 heroes with a positive battleProperty[3] go through SING before
				// attacking.
				if (heroCtrl.spec.Job != 1 && heroCtrl.battleProperty[3] > 0) {
					heroCtrl.pushState ("SING", null, true);
				} else {
					heroCtrl.pushState("ATTACK", null, true);
				}
			}
		} else {
			if (battleCtrl.battleType == BattleType.BT_PVP_ARENA) {
				BattleHeroController mainTargetCtrl = null;
				if (heroCtrl.isEnemy) {
					mainTargetCtrl = battleCtrl.curTeamTarget as BattleHeroController;
				} else {
					mainTargetCtrl = battleCtrl.curEnemyTarget;
				}

				// Only the side's main target measures distance itself; every other hero enters
				// CHASE when the main target is chasing.
				if (heroCtrl.data.Id_I.Equals (mainTargetCtrl.data.Id_I)) {
					Vector2 heroPos = roleTrans.position;
					Vector2 targetPos = targetTrans.position;
					if (heroCtrl.spec.Job == 1) {
						if (Mathf.Abs ((heroPos - targetPos).x) > meleeAttackRange + 10.0f) {
							fsm.ctrl.pushState ("CHASE", null, true);
						}
					} else if (Mathf.Abs ((heroPos - targetPos).x) > remoteAttackRange + 30.0f) {
						fsm.ctrl.pushState ("CHASE", null, true);
					}
				} else if (mainTargetCtrl.getCurStateName ().Equals ("CHASE")) {
					fsm.ctrl.pushState ("CHASE", null, true);
				}
			} else if (heroCtrl.chaseTargetTrans != null) {
				Vector2 heroPos = roleTrans.position;
				Vector2 targetPos = heroCtrl.chaseTargetTrans.position;
				targetPos = new Vector3(Mathf.Clamp (targetPos.x, limitRect.xMin, limitRect.xMax), Mathf.Clamp (targetPos.y, limitRect.yMin, limitRect.yMax), 0);

				if ((heroPos - targetPos).magnitude > chaseDistance) {
					fsm.ctrl.pushState ("CHASE", null, true);
				}
			}
		}
	}

	public override void onExit ()
	{

	}

}
