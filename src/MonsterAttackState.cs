/*
 * A monster attack state whose work happens on animation events. onEnter faces the target and
 * starts the spec's attack animation, and run restarts it whenever another animation replaced it.
 * On an effect event with a living target, it plays a hit effect, flashes the target red, applies
 * damage, may splash other heroes and counts the hit on the hero. On over, it counts the attack,
 * pops an OT battle state if one is current, and moves to ATTACK_WAIT.
 */
using System;
using UnityEngine;
using FennoDex.Action;
using FennoDex.StateMachine;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.Util;


public class MonsterAttackState : MonsterState
{
	private BattlePVEController battleCtrl;

	public MonsterAttackState ()
	{
		this.name = "ATTACK";
	}

	public override void handleAnimationEvent (string eve)
	{
		int divideIndex = eve.IndexOf("-");
		string action = eve.Substring(0,divideIndex);
		string sub_action = eve.Substring(divideIndex +1 );
		if (action.Equals("attack") || action.Equals("attack2")) {
			if (sub_action.Equals("effect") 
			    && fsm.ctrl.curTargetCtrl.getBattleProperty(3) > 0f) {
				Transform parentTrans = fsm.ctrl.curTargetCtrl.avatorCtrl.getComponent("ae-3").transform;
				GameObject temp = ResourceManager.Instance.loadFromBundle("me-pugong-1", "me-pugong-1.prefab") as GameObject;
				GameObject effectObj = (UnityEngine.Object.Instantiate((UnityEngine.Object)temp) as GameObject);
				LuaUtil.initGameObject(effectObj, parentTrans, null);
				SkillEffectController skillEffCtrl = effectObj.GetComponent<SkillEffectController>();
				skillEffCtrl.play(false);
				
				
				if(battleCtrl == null)
					battleCtrl = fsm.ctrl.ctrlRoot as BattlePVEController;
				if(battleCtrl.curEnemyTarget.avatorCtrl != null)
				{
					FlashController[] flashCtrls;

					flashCtrls = fsm.ctrl.curTargetCtrl.avatorCtrl.GetComponents<FlashController>();
					for (int i = 0; i < flashCtrls.Length; i++) {
						// Only the first flash controller in group 1 is played.
						if (flashCtrls[i].group == 1) {
							flashCtrls[i].to = Color.red;
							flashCtrls[i].time = 0.2f;
							flashCtrls[i].freq = 5f;
							flashCtrls[i].play();
							break;
						}
					}
				}
				//怪物AT
				FennoDex.Log.Logger.d("MonsterAT:  " + fsm.ctrl.battleProperty[0].ToString());
				
				BattleHeroController hero = fsm.ctrl.curTargetCtrl as BattleHeroController;
				bool isCritical = false;
				float hurtVal = fsm.ctrl.battleHurtFormula(hero, out isCritical);
				fsm.ctrl.curTargetCtrl.beHit(fsm.ctrl,hurtVal,isCritical, AttackType.NORMAL_ATTACK);
				// The splash fires once every AttackTimes attacks. With AttackTimes 3 it fires
				// when attackTimes is 2, 5, 8, and so on, since the count rises on each over
				// event. Every other hero in team 1 takes HurtPercent of a fresh roll made against
				// the main target.
				if (fsm.ctrl.spec.AttackTimes > 0 && fsm.ctrl.attackTimes % fsm.ctrl.spec.AttackTimes == fsm.ctrl.spec.AttackTimes - 1) {
					
					foreach (BattleHeroController bhc in battleCtrl.teamTable[1]) {
						if(!bhc.data.Id_I.Equals(hero.data.Id_I)){
							
							isCritical = false;
							hurtVal = fsm.ctrl.battleHurtFormula(hero, out isCritical);												
							bhc.beHit(fsm.ctrl, hurtVal * fsm.ctrl.spec.HurtPercent, isCritical, AttackType.NORMAL_ATTACK);
						}
					}			
				}
				heroMove (hero);
			}
			else if (sub_action.Equals("over")) 
			{
				
				fsm.ctrl.attackTimes ++;
				battleCtrl.emitChest();
				// A dead target pushes NORMAL; the OT check and the ATTACK_WAIT push below still
				// run afterwards.
				if ((fsm.ctrl.curTargetCtrl.curBattle[2] <= 0f) || (fsm.ctrl.curTargetCtrl.getCurStateName().Equals("DIE"))) {					
					fsm.ctrl.pushState("NORMAL", null, true);
				}
				
				if(battleCtrl.battleFsm.getCurState().name.Equals("OT"))
				{
					battleCtrl.battleFsm.popState("OT");
				}
				
				fsm.ctrl.pushState("ATTACK_WAIT",null,true);
			}
		}
	}
	
	public override void onEnter ()
	{
		fsm.ctrl.gameObject.GetComponent<ActionProcessor>().reset();
		
		battleCtrl = fsm.ctrl.ctrlRoot as BattlePVEController;
		
		Vector3 pos = fsm.ctrl.transform.position;
		Vector3 targetPos = fsm.ctrl.curTargetCtrl.transform.position;
		if(pos.x < targetPos.x) {
			fsm.ctrl.turnRight();
		}
		else if(pos.x > targetPos.x) {
			fsm.ctrl.turnLeft();
		}
		fsm.ctrl.setBaseAnimation(fsm.ctrl.spec.Animation,1f);
	}

	public override void run ()
	{
		if (!fsm.ctrl.baseAnimation.Equals(fsm.ctrl.spec.Animation)) {
			fsm.ctrl.setBaseAnimation(fsm.ctrl.spec.Animation,1f);
		}
	}

	/// <summary>
	/// Counts hits on the hero. The fourth hit sets isHeroMove and resets the count. While OT is
	/// current, the hero also plays jitui.
	/// </summary>
	public void heroMove(BattleHeroController hero) {		
		//处理英雄行为
		if (battleCtrl.battleFsm.getCurState().name.Equals("OT")) {
			hero.setBaseAnimation("jitui", 1f);
		}
		hero.beAttackTimes += 1;
		if (hero.beAttackTimes > 3 && fsm.ctrl != null) {
			hero.isHeroMove = true;
			hero.beAttackTimes = 0;
		}		
	}
	
	public override void onExit ()
	{
	}
}
