/*
 * Moves a battle hero toward its target, then pops back to the previous state. In arena PVP the
 * hero slides along x, left for enemies and right for the team. It stops within attack range of
 * its side's main target, or, if it is not the main target, when the main target leaves CHASE. It
 * also pops if the target's curBattle[2] is zero or less or the hero is in DIE. In other battles
 * it walks in 2D toward chaseTargetTrans plus a random offset, clamped to the move rectangle,
 * facing the way it travels. Run smoke plays while the state is active.
 */
using UnityEngine;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Util;
using com.model.bean.game.spec;
using FennoDex.Event;

/////////////////////////////////////////////////////////////////////////////
///
///   BattleHeroChaseState
///   
/////////////////////////////////////////////////////////////////////////////
public class BattleHeroChaseState : HeroState
{
	private float speed = 230f;
	private float chaseStopDistance = 10f;

	private BattleController battleCtrl;
	private BattleHeroController heroCtrl;
	private Transform roleTrans;
	private Transform targetTrans;
	private BattleHeroController targetCtrl;
	private Vector3 offsetPos;
	private Rect limitRect;

	private float meleeAttackRange = 140.0f;
	private float remoteAttackRange = 450.0f;

	public BattleHeroChaseState ()
	{
		name = "CHASE";
	}

	public override void onEnter ()
	{
		// An optional "newSpeed" param overrides the default 230. The field is only assigned here,
		// so that value carries over to later entries.
		if (param.ContainsKey ("newSpeed")) {
			speed = (float)param ["newSpeed"];
		}
		battleCtrl = fsm.ctrl.ctrlRoot as BattleController;
		heroCtrl = fsm.ctrl as BattleHeroController;
		roleTrans = fsm.ctrl.transform;

		if (heroCtrl.isEnemy) {
			targetCtrl = battleCtrl.curEnemyTarget;
			targetTrans = battleCtrl.curEnemyTarget.transform;
		} else {
			targetCtrl = battleCtrl.curTeamTarget as BattleHeroController;
			targetTrans = battleCtrl.curTeamTarget.transform;
		} 

		if (battleCtrl.battleType != BattleType.BT_PVP_ARENA) {
			float angle = Random.Range (0, Mathf.PI * 2);
			float distance = Random.Range (0, chaseStopDistance);
			// Random offset of up to chaseStopDistance in any direction, added to the chase
			// target's position in run.
			offsetPos = distance * new Vector3 (Mathf.Sin (angle), Mathf.Cos (angle), 0);
			limitRect = battleCtrl.heroMoveRect;
		}
        fsm.ctrl.setBaseAnimation("walk", 3);
		fsm.ctrl.playRunSmoke ();
	}

	public override void run ()
	{
		if (battleCtrl.battleType == BattleType.BT_PVP_ARENA) {
			if (targetCtrl.curBattle [2] <= 0 || heroCtrl.getCurStateName ().Equals ("DIE")) {
				fsm.ctrl.popState (name);
				return;
			}

			BattleHeroController mainTargetCtrl = null;
			if (heroCtrl.isEnemy) {
				mainTargetCtrl = battleCtrl.curTeamTarget as BattleHeroController;
			} else {
				mainTargetCtrl = battleCtrl.curEnemyTarget;    
			}

			if (heroCtrl.data.Id_I.Equals (mainTargetCtrl.data.Id_I)) {
				Vector2 heroPos = roleTrans.position;
				Vector2 targetPos = targetTrans.position;
				if (heroCtrl.spec.Job == 1) {
					if (Mathf.Abs ((heroPos - targetPos).x) < meleeAttackRange) {
						fsm.ctrl.popState (name);
						return;
					}
				} else {
					if (Mathf.Abs ((heroPos - targetPos).x) < remoteAttackRange) {
						fsm.ctrl.popState (name);
						return;
					}
				}
			} else if (!mainTargetCtrl.getCurStateName ().Equals ("CHASE")) {
				// This branch has no return, so the hero still moves for this frame after popping.
				fsm.ctrl.popState (name);
			}

			if (heroCtrl.isEnemy) {
				roleTrans.Translate (-1 * Time.deltaTime * speed, 0, 0);
			} else {
				roleTrans.Translate (Time.deltaTime * speed, 0, 0);
			}
		} else {
			if (fsm.ctrl.chaseTargetTrans == null) {
				fsm.ctrl.popState (name);
				return;
			}
			Vector2 myPos = roleTrans.position;
			Vector2 targetPos = heroCtrl.chaseTargetTrans.position + offsetPos;
			targetPos = new Vector2 (Mathf.Clamp (targetPos.x, limitRect.xMin, limitRect.xMax), Mathf.Clamp (targetPos.y, limitRect.yMin, limitRect.yMax));
			Vector2 dir = (targetPos - myPos).normalized;

			//change face
			if (myPos.x < targetPos.x) {
				fsm.ctrl.turnRight ();
			} else if (myPos.x > targetPos.x) {
				fsm.ctrl.turnLeft ();     
			}

			roleTrans.Translate (dir.x * Time.deltaTime * speed, dir.y * Time.deltaTime * speed, 0);

			myPos = roleTrans.position;
			// When the step passes the target, the remaining vector points against dir and the dot
			// product is at most 0, so the hero snaps onto the target and stops. At 230 units/s
			// and 60 fps a step is about 3.8 units, which bounds the overshoot.
			if (Vector2.Dot (targetPos - myPos, dir) <= 0) {
				roleTrans.position = targetPos;
				fsm.ctrl.popState (name);
			}
		}
	}

	public override void onExit ()
	{
		fsm.ctrl.stopRunSmoke ();
	}
}
