/*
 * Runs a battle hero's normal attack as a state of its controller's state machine. onEnter turns
 * the hero toward its current target and picks an attack animation by the spec's Job, using the
 * count of attacks made so far. The animation then sends "name-type" events to
 * handleAnimationEvent, which spawns emit and hit effects, deals damage and plays sounds. The
 * "over" event reports the attack to the BattleController, pushes ATTACK_WAIT and counts the
 * attack toward the cycle skill. battleHeroCtrl is set only in onEnter, so events rely on onEnter
 * having run first.
 */
using System;
using UnityEngine;
using FennoDex.Util;
using FennoDex.Action;
using FennoDex.Cache;
using com.model.bean.game.spec;
using FennoDex.Application;


/// <summary>
/// 英雄攻击状态
/// </summary>
public class BattleHeroAttackState : HeroState
{
	//Battle hero controller
	private BattleHeroController battleHeroCtrl;
	private static string[] meleeAnim =  {"attack","attack-ciji","attack-tiao"};
	private static string[] longRangeAnim = {"attack2","attack2-shuai","attack2-tiao"};
	//动画比率
	private float animRate = 2.0f;
	//动画比率除数
	private float ratefix = 1.5f;
	/// <summary>
	/// Speed divisor for the ranged jobs: 2.0 / 2.0 gives rate 1.0, against 2.0 / 1.5 ≈ 1.33 for
	/// melee.
	/// </summary>
	private float fsratefix = 2.0f;
	public BattleHeroAttackState() : base()
	{
		name = "ATTACK";
	}
	//攻击
	public override void handleAnimationEvent(string eve)
	{
		// Splits at the first hyphen, so "attack-effect" gives name "attack" and type "effect"; an
		// event with no hyphen gives -1 here and Substring throws.
		int i = eve.IndexOf("-");
		string eveName = eve.Substring(0,i);
		string eveType = eve.Substring(i+1);
		if(eveName.Equals("attack"))
		{
			if(eveType.Equals("effect"))
			{
				//播放物理效果
				//攻击类型：物理攻击
				string phyEmitEve = "emit-phy";//物理攻击效果
				// The anchor child is looked up in AttackAnchorTable by the same key used to load
				// the cached effect.
				Transform phyAnchor = fsm.ctrl.avatorCtrl.getComponent(RoleController.AttackAnchorTable[phyEmitEve]).transform;
				GameObject phy = fsm.ctrl.avatorCtrl.loadCacheEffect(phyEmitEve);
				LuaUtil.initGameObject(phy, phyAnchor, phyEmitEve);
				SkillEffectController phyCtrl = phy.GetComponent<SkillEffectController>();
				phyCtrl.play(fsm.ctrl.isRight);
				phyCtrl.cacheCtrl = fsm.ctrl.avatorCtrl;
				//播放音效
				fsm.ctrl.playSound("phy-hit",false);
			}
			else if(eveType.Equals("continued"))
			{
				//播放被击效果
				bool isCrit = false;
				// Damage and the crit flag both come from battleHurtFormula and are applied to the
				// current target before the hit effect is shown.
				float hitHp = fsm.ctrl.battleHurtFormula(fsm.ctrl.curTargetCtrl, out isCrit); 
				fsm.ctrl.curTargetCtrl.beHit(fsm.ctrl,hitHp,isCrit,AttackType.NORMAL_ATTACK);
				
				GameObject beat = fsm.ctrl.avatorCtrl.loadCacheEffect("beat-phy");
				RoleController target = fsm.ctrl.curTargetCtrl;
				// The hit effect is placed on the target's avatar but loaded from, and returned
				// to, the attacker's cache.
				Transform beatAnchor = target.avatorCtrl.getComponent(RoleController.AttackAnchorTable["beat-phy"]).transform;
				LuaUtil.initGameObject(beat,beatAnchor,"beat-phy");
				SkillEffectController beatCtrl = beat.GetComponent<SkillEffectController>();
				beatCtrl.cacheCtrl = fsm.ctrl.avatorCtrl;
				beatCtrl.play(false);
				
				//播放音效
				fsm.ctrl.playSound("phy-beat",false);
			}
			else if(eveType.Equals("over"))
			{
				BattleController ctrl = fsm.ctrl.ctrlRoot as BattleController;
				ctrl.heroAttack(fsm.ctrl as BattleHeroController);
				// ATTACK_WAIT is pushed before attackTimes is incremented; the counter update
				// below still runs in this same call.
				fsm.ctrl.pushState("ATTACK_WAIT",null,true);
				fsm.ctrl.attackTimes++;
				int curAttackTimes = fsm.ctrl.attackTimes;
				int cycleActCount = fsm.ctrl.spec.CycleActCount;
				string[] cycleSkill = fsm.ctrl.spec.CycleSkill;
				// The zero check keeps the modulo from dividing by zero. With CycleActCount 4,
				// attacks 4 and 8 set the flag, unless the hero is on the wall.
				if(cycleActCount !=0 && curAttackTimes % cycleActCount == 0 && !battleHeroCtrl.isOnWall )
				{
					battleHeroCtrl.isCycleSkillReady = true;
				}
			     
			}
		}
		else if(eveName.Equals("attack2"))
		{
			if(eveType.Equals("effect"))
			{
				//播放发出效果
				if(fsm.ctrl.spec.Job == 2)
				{
					// The emit effect key is "emit-" plus giftType, so each gift type needs its
					// own entry in AttackAnchorTable.
					string ballEmitEve = "emit-" + fsm.ctrl.giftType;
					Transform ballAnchor = fsm.ctrl.avatorCtrl.getComponent(RoleController.AttackAnchorTable[ballEmitEve]).transform;
					GameObject ball = fsm.ctrl.avatorCtrl.loadCacheEffect(ballEmitEve);
					LuaUtil.initGameObject(ball, ballAnchor,ballEmitEve);
					SkillEffectController ballCtrl = ball.GetComponent<SkillEffectController>();
					ballCtrl.cacheCtrl = fsm.ctrl.avatorCtrl;
					ballCtrl.play(fsm.ctrl.isRight);
				}
				else
				{
					Transform recAnchor = fsm.ctrl.avatorCtrl.getComponent(RoleController.AttackAnchorTable["emit-rec"]).transform;
					GameObject rec = fsm.ctrl.avatorCtrl.loadCacheEffect("emit-rec");
					LuaUtil.initGameObject(rec, recAnchor, "emit-rec");
					SkillEffectController recCtrl = rec.GetComponent<SkillEffectController>();
					recCtrl.cacheCtrl = fsm.ctrl.avatorCtrl;
					recCtrl.play(fsm.ctrl.isRight);
				}
				//播放音效
				fsm.ctrl.playSound(fsm.ctrl.giftType + "-hit",false);
				//扣除普通攻击计数
				if(fsm.ctrl.getBattleProperty(4) != 0)
				{
					// Subtracts normalExpand scaled by its percent bonus plus the fixed amount;
					// with 10, 0.2 and 3 this is 10 × 1.2 + 3 = 15. It is skipped when the
					// property is already zero.
					fsm.ctrl.modifyBattleProperty(4,-1.0f*(fsm.ctrl.normalExpand*(1.0f+fsm.ctrl.percentNormalExpand)+fsm.ctrl.fixedNormalExpand),false);
				}
			}
			else if(eveType.Equals("process"))
			{
				//开始计算攻击
				RoleController target = fsm.ctrl.curTargetCtrl;
				BattleController ctrl = fsm.ctrl.ctrlRoot as BattleController;
				if(fsm.ctrl.spec.Job == 2)//协助
				{
					// Skipped when the target has no avatar, since the projectile needs the
					// target's "ae-2" child to aim at.
					if(target.avatorCtrl != null)
					{
						Transform ballAnchor = fsm.ctrl.avatorCtrl.getComponent("ae-4").transform;
						GameObject ball = fsm.ctrl.avatorCtrl.loadCacheEffect("ball-" + fsm.ctrl.giftType);
						// The ball is parented under the cache anchor and only moved to the "ae-4"
						// position, so it does not follow the caster while it flies.
						LuaUtil.initGameObject(ball, CacheManager.CacheAnchor, "ball-" + fsm.ctrl.giftType);
						ball.transform.position = ballAnchor.position;
						SkillBallController ballCtrl = ball.GetComponent<SkillBallController>();
						ballCtrl.targetCtrl = target;
						ballCtrl.origCtrl = fsm.ctrl;
						ballCtrl.cacheCtrl = fsm.ctrl.avatorCtrl;
						ballCtrl.initLinearWithObject(target.avatorCtrl.getComponent("ae-2"));
						ballCtrl.play(false);
					}
				}
			}
			else if(eveType.Equals("continued"))
			{
				//弓箭手协助攻击
				if(fsm.ctrl.spec.Job == 3)
				{
					BattleController ctrl = fsm.ctrl.ctrlRoot as BattleController;
					RoleController rt = null;
					//如果为敌方单位则攻击敌方
					if(battleHeroCtrl.isEnemy)
					{
						rt = ctrl.curTeamTarget;
					}
					else
					{
						rt = ctrl.curEnemyTarget;
					}
					// Overwrites the current target so later events and states see the unit that
					// was actually hit.
					fsm.ctrl.curTargetCtrl = rt;
					if(rt.avatorCtrl == null)
						return;
					bool isCrit = false;
					float hitHp = fsm.ctrl.battleHurtFormula(rt, out isCrit); 
					// Arena battles scale damage by 1 plus the constant's value; a value of 0.5
					// gives 1.5 times the damage.
					if( (ctrl.battleType == BattleType.BT_PVP_ARENA))
					{
						IConstant constSpec = FennoDexApplication.getSpecItem<IConstant>("constant-5");
						hitHp *= (1.0f + constSpec.Value);
					}
					rt.beHit(fsm.ctrl,hitHp,isCrit,AttackType.NORMAL_ATTACK);
					//播放效果
					Transform beatAnchor = rt.avatorCtrl.getComponent(RoleController.AttackAnchorTable["beat-rec"]).transform;
					GameObject beat = fsm.ctrl.avatorCtrl.loadCacheEffect("beat-rec");
					LuaUtil.initGameObject(beat, beatAnchor,"beat-rec");
					SkillEffectController beatCtrl = beat.GetComponent<SkillEffectController>();
					beatCtrl.cacheCtrl = fsm.ctrl.avatorCtrl;
					beatCtrl.play(false);
					
					//播放音效
					fsm.ctrl.playSound(fsm.ctrl.giftType + "-beat",false);
				}
			
			}
			else if(eveType.Equals("over"))
			{
				BattleController ctrl = fsm.ctrl.ctrlRoot as BattleController;
				ctrl.heroAttack(fsm.ctrl as BattleHeroController);
				fsm.ctrl.pushState("ATTACK_WAIT",null,true);
				fsm.ctrl.attackTimes++;
				int curAttackTimes = fsm.ctrl.attackTimes;
				int cycleActCount = fsm.ctrl.spec.CycleActCount;
				string[] cycleSkill = fsm.ctrl.spec.CycleSkill;
				if(cycleActCount !=0 && curAttackTimes % cycleActCount == 0 && !battleHeroCtrl.isOnWall )
				{
					battleHeroCtrl.isCycleSkillReady = true;
				}
			}
		}
	}	
	
	
	public override void onEnter()
	{
		// Clears any pending actions on the processor before the new attack starts.
		fsm.ctrl.gameObject.GetComponent<ActionProcessor>().reset();
		battleHeroCtrl = fsm.ctrl as BattleHeroController;
		//先执行转向
		Vector3 pos = fsm.ctrl.transform.position;
		Vector3 tarPos = fsm.ctrl.curTargetCtrl.transform.position;
		// When both x positions are equal, the facing stays as it was.
		if(pos.x < tarPos.x)
		{
			fsm.ctrl.turnRight();
		}
		else if(pos.x > tarPos.x)
		{
			fsm.ctrl.turnLeft();
		}
		//执行动画
		if(fsm.ctrl.spec.Job == 1)//近战
		{
			// Plays the third animation on every third attack: with attackTimes at 2, (2 + 1) % 3
			// == 0.
			if((fsm.ctrl.attackTimes + 1) % 3 == 0)
			{
				fsm.ctrl.setBaseAnimation(meleeAnim[2],animRate/ratefix);
			}
			else
			{
				fsm.ctrl.setBaseAnimation(meleeAnim[0],animRate/ratefix);
			}
		}
		else if(fsm.ctrl.spec.Job == 2)//协助
		{
			// The helper job uses the same every-third cycle, but with longRangeAnim[1] and the
			// ranged speed divisor.
			if((fsm.ctrl.attackTimes + 1) % 3 == 0)
			{
				fsm.ctrl.setBaseAnimation(longRangeAnim[1],animRate/fsratefix);
			}
			else
			{
				fsm.ctrl.setBaseAnimation(longRangeAnim[0],animRate/fsratefix);
			}
		}
		else if(fsm.ctrl.spec.Job == 3)//弓箭手
		{
			if(fsm.ctrl.fixedExtend[1] <= 0.0f)
			{
				fsm.ctrl.setBaseAnimation(longRangeAnim[0],animRate/fsratefix);
			}
			else
			{
				fsm.ctrl.setBaseAnimation(longRangeAnim[0],animRate/fsratefix);
			}
		}
	}
	
	public override void run()
	{
		
	}
	
	public override void onExit()
	{
		//攻击结束隐藏
		if(fsm.ctrl.avatorCtrl != null)
		{
			// Deactivates the avatar's "A-MO-1" child when leaving this state, if an avatar
			// exists.
			fsm.ctrl.avatorCtrl.getComponent("A-MO-1").SetActive(false);
		}
	}
}
