/*
 * A monster chase state that walks the monster toward an attack slot beside its target hero. It
 * picks the hero's left slot when the hero is at positive world x and the right slot otherwise. It
 * pops itself when there is no target, when the target dies, or when a step passes the slot.
 * During the OT battle state it shows an emoji effect on the monster, destroyed on exit. Each
 * frame it also shifts the shared remote attack positions to keep them inside a vertical band.
 */
using System;
using FennoDex.StateMachine;
using FennoDex.Action;
using UnityEngine;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.Util;


public class MonsterChaseState : MonsterState
{
	private Transform roleTrans;
	
	private Transform targetTrans;

	
	private BattleMonsterController monsterCtrl;
	
	private BattleHeroController targetHeroCtrl;

	private BattlePVEController battleCtrl;
	
	/// <summary>
	/// Created only while OT is current, and destroyed in onExit.
	/// </summary>
	private GameObject effectObj;
	
	private float speed = 120f;
	
	private float rate = 1f;

	private float chaseStopDistance = 120f;
	

	public MonsterChaseState ()
	{
		this.name = "CHASE";
	}

	public override void onEnter ()
	{
		
		if (fsm.ctrl.curTargetCtrl == null) {
			fsm.ctrl.popState(this.name);
			return ;
		}
		// newSpeed and rate in param override the walk speed and animation rate; both must be
		// boxed floats.
		if(param.ContainsKey("newSpeed")){
			speed = (float)param["newSpeed"];
		}
		if(param.ContainsKey("rate")){
			rate = (float)param["rate"];
		}
		
		roleTrans = fsm.ctrl.transform;
		targetTrans = fsm.ctrl.curTargetCtrl.transform;
		
		monsterCtrl = fsm.ctrl as BattleMonsterController;
		targetHeroCtrl = fsm.ctrl.curTargetCtrl as BattleHeroController;
		battleCtrl = fsm.ctrl.ctrlRoot as BattlePVEController;
		
		fsm.ctrl.setBaseAnimation("walk",rate);
		
		if (battleCtrl.battleFsm.getCurState().name.Equals("OT") &&
		    fsm.ctrl.avatorCtrl != null) {
			UnityEngine.Object emojiRes = ResourceManager.Instance.loadFromBundle("me-20","me-20.prefab");
			
			if(emojiRes != null){
				effectObj = UnityEngine.Object.Instantiate(emojiRes) as GameObject;
				
				Transform emojiTrans = fsm.ctrl.avatorCtrl.getComponent("ae-3").transform;
				LuaUtil.initGameObject (effectObj,emojiTrans,"EffectTitle");
				
				SkillEffectController skillEffCtrl = effectObj.GetComponent<SkillEffectController>();
				skillEffCtrl.play(true);
			}
		}
	}

	public override void run ()
	{
		// No return follows this pop, so the move below still happens in this frame.
		if ((fsm.ctrl.curTargetCtrl.curBattle[2] <= 0f) || (fsm.ctrl.curTargetCtrl.getCurStateName().Equals("DIE"))) {
			fsm.ctrl.popState(this.name);
		}
		
		
		if(targetTrans.position.x > 0){
			monsterCtrl.ChaseTargetTrans = targetHeroCtrl.leftMonsterAttackTrans;
		}
		else{
			monsterCtrl.ChaseTargetTrans = targetHeroCtrl.rightMonsterAttackTrans;
		}
		
		Vector2 pos = roleTrans.position;
		Vector2 targetPos = monsterCtrl.ChaseTargetTrans.position;
		Vector2 targetPos1 = targetTrans.position;
		
		
		if(pos.x < targetPos.x) {
			fsm.ctrl.turnRight();
		}
		else if(pos.x > targetPos.x) {
			fsm.ctrl.turnLeft();
		}
		
		
		Vector2 direction = (targetPos - pos).normalized;
		roleTrans.Translate(direction.x * Time.deltaTime * speed, direction.y * Time.deltaTime * speed, 0f);
		
		//修复修改Bug，怪物跳过终点。
		pos = roleTrans.position;
		// A non-positive dot product means the slot was reached or passed, so the monster snaps
		// onto it.
		if(Vector2.Dot(targetPos - pos,direction) <= 0){
			roleTrans.position = new Vector3(targetPos.x,targetPos.y,roleTrans.position.z);
			fsm.ctrl.popState(name);
		}
		
		changeDirection();
	}
	
	public void changeDirection() {
		
		
		// Keeps index 4 at or above y -200 and index 3 at or below y 10 by shifting every position
		// by the same amount. For example, index 4 at -230 moves all positions up by 30. The list
		// needs at least five entries.
		if(battleCtrl.monsterCtrl.remoteAttackPosList[4].position.y < -200f){
			float countYmove = -200f - battleCtrl.monsterCtrl.remoteAttackPosList[4].position.y;
			foreach(Transform trans in battleCtrl.monsterCtrl.remoteAttackPosList){
				trans.position = new Vector3(trans.position.x, trans.position.y + countYmove, trans.position.z);
			}
		}
		if(battleCtrl.monsterCtrl.remoteAttackPosList[3].position.y > 10f){
			float countYmove = battleCtrl.monsterCtrl.remoteAttackPosList[3].position.y - 10f;
			foreach(Transform trans in battleCtrl.monsterCtrl.remoteAttackPosList){
				trans.position = new Vector3(trans.position.x, trans.position.y - countYmove, trans.position.z);
			}
		}
	}
	
	public override void onExit ()
	{
		if(effectObj != null){
			UnityEngine.Object.DestroyImmediate(effectObj);
		}
	}
}
