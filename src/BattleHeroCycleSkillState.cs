/*
 * Runs a hero's awaken (cycle) skill, driven by animation events. onEnter resolves the skill spec
 * from the "skillId" param, plays its animation and finds the skill level. It also groups living
 * allies by job, spawns a glow effect and name bubble, and fixes the target list. Events named
 * "skill…-" or "attack…-" then call startSkill on "effect", processSkill (damage) on "process" and
 * processBuff on "continued". On "over" they clear isCycleSkillReady and pop. If the spec is
 * missing, onEnter returns early and run pops the state on the next frame.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.StateMachine;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using com.model.bean.game.spec;
using Logger = FennoDex.Log.Logger;

/////////////////////////////////////////////////////////////////////////////
///
///  BattleHeroCycleSkillState
///
/////////////////////////////////////////////////////////////////////////////
public class BattleHeroCycleSkillState : HeroState
{
	private BattleHeroController heroCtrl;
	private BattleController battleCtrl;
	private ISkill skillInfo;
	/// <summary>
	/// Stays 1 when the skill is not in CycleSkill or its index has no AwakenSkillOpenLv entry.
	/// processBuff passes it as the buff level.
	/// </summary>
	private int skillLv = 1;
	private RoleController allyTarget;
	private RoleController enemyTarget;
	/// <summary>
	/// Living allies of the caster's side, keyed by job value. Filled in onEnter and read by
	/// getTargets for target types 3–5.
	/// </summary>
	private Dictionary<int, List<BattleHeroController>> allyTable;

	private List<BattleHeroController> allyHeroList;
	private List<RoleController> targetList;

	public BattleHeroCycleSkillState ()
	{
		name = "CYCLE_SKILL";
	}

	public override void handleAnimationEvent (string eve)
	{
		// Splits at the first dash: "skill1-process" gives head "skill1" and action "process".
		// Events without a dash are ignored.
		int splitIndex = eve.IndexOf ("-");
		if (splitIndex < 0) {
			return;
		}
		string head = eve.Substring (0, splitIndex);
		string action = eve.Substring (splitIndex + 1);

		if (head.StartsWith ("skill") || head.StartsWith ("attack")) {
			if (action.Equals ("effect")) {
				startSkill ();
			} else if (action.Equals ("process")) {
				processSkill ();
			} else if (action.Equals ("continued")) {
				processBuff ();
			} else if (action.Equals ("over")) {
				// Clears the ready flag so ATTACK_WAIT does not request the cycle skill again
				// right away.
				heroCtrl.isCycleSkillReady = false;
				fsm.ctrl.popState (name);	
			}
		}
	}

	public override void onEnter ()
	{
		heroCtrl = fsm.ctrl as BattleHeroController;
		battleCtrl = fsm.ctrl.ctrlRoot as BattleController;
		string skillId = (string)param ["skillId"];
		skillInfo = FennoDexApplication.getSpecItem<ISkill> (skillId);
		if (skillInfo == null) {
			return;
		}
		heroCtrl.setBaseAnimation (skillInfo.Animation, 1);

		for (int i = 0; i < heroCtrl.spec.CycleSkill.Length; ++i) {
			if (skillId.Equals (heroCtrl.spec.CycleSkill [i])) {
				// The skill's index in CycleSkill selects its level in AwakenSkillOpenLv; a
				// shorter level list leaves the default.
				if (i < heroCtrl.data.AwakenSkillOpenLv.Count) {
					skillLv = heroCtrl.data.AwakenSkillOpenLv [i];
				}
				break;
			}
		}
			
		allyTable = new Dictionary<int, List<BattleHeroController>> ();
		allyHeroList = new List<BattleHeroController> ();
		allyTable.Add ((int)IHero.HeroJob.IHERO_JOB_WARRIOR, new List<BattleHeroController> ());
		allyTable.Add ((int)IHero.HeroJob.IHERO_JOB_MAGIC, new List<BattleHeroController> ());
		allyTable.Add ((int)IHero.HeroJob.IHERO_JOB_PRIEST, new List<BattleHeroController> ());
		if (heroCtrl.isEnemy) {
			allyTarget = battleCtrl.curEnemyTarget;
			enemyTarget = battleCtrl.curTeamTarget;
			foreach (BattleHeroController item in battleCtrl.enemyList) {
				// Only allies with current HP above zero and not in DIE go into the job table and
				// the flat list.
				if (item.curBattle [(int)SpecNames.Enum_BattleProp.HP_CURRENT] > 0 && !item.getCurStateName ().Equals ("DIE")) {
					allyTable [(int)item.spec.Job].Add (item);
					allyHeroList.Add (item);
				}				
			}
		} else {
			allyTarget = battleCtrl.curTeamTarget;
			enemyTarget = battleCtrl.curEnemyTarget;
			foreach (BattleHeroController item in battleCtrl.teamList) {
				if (item.curBattle [(int)SpecNames.Enum_BattleProp.HP_CURRENT] > 0 && !item.getCurStateName ().Equals ("DIE")) {
					allyTable [(int)item.spec.Job].Add (item);
					allyHeroList.Add (item);
				}				
			}
		}
		// Glow effect attached at the hero's "ae-3" avatar component and played unflipped.
		Object eff = FennoDex.Resource.ResourceManager.Instance.loadFromBundle("Battle", "baoguang-1.prefab");
		GameObject effGo = GameObject.Instantiate (eff) as GameObject;
		Transform centerTrans = heroCtrl.avatorCtrl.getComponent ("ae-3").transform;
		LuaUtil.initGameObject (effGo, centerTrans, null);
		SkillEffectController effCtrl = effGo.GetComponent<SkillEffectController> ();
		effCtrl.play (false);

        heroCtrl.battleBubble("ui.skill.name." + skillId);
		// Targets are fixed once here. Later events reuse this list even if targets have died,
		// which is why processSkill and processBuff recheck HP and DIE.
		targetList = getTargets ();
	}

	public override void run ()
	{
		if (skillInfo == null) {
			fsm.popState (name);
		}
	}

	public override void onExit ()
	{
        GameObject.Destroy(heroCtrl.battleHerobubbleGameObject);
    }

	/// <summary>
	/// 1 - 播放技能动作 
	/// </summary>
	private void startSkill ()
	{
		string[] effInfo = skillInfo.AnimEffect;
		
		
		// AnimEffect layout: [0] caster effect name, [1] its attach point, [2] hit effect name,
		// [3] hit attach point. "null" means no effect.
		string effectName = effInfo [0];

		if (!effectName.Equals ("null")) {
			string effectPoint = effInfo [1];
			
            Object effect = FennoDex.Resource.ResourceManager.Instance.loadFromBundle(effectName, effectName + ".prefab");
			
			if (effect == null) {
				Logger.e ("BattleHeroCycleSkillState : Can not find this effect prefab which name is " + effectName + ", and the skill id is " + skillInfo.Id);
			} else {
				GameObject effGo = GameObject.Instantiate (effect) as GameObject;
				LuaUtil.initGameObject (effGo, fsm.ctrl.avatorCtrl.getComponent (effectPoint).transform, effectName);
				SkillEffectController effectCtrl = effGo.GetComponent<SkillEffectController> ();
				effectCtrl.play (fsm.ctrl.isRight);
			}
		}

		// Only a single-target skill turns the caster toward its target.
		if (targetList.Count == 1) {
			Vector3 pos1 = fsm.ctrl.transform.position;
			Vector3 pos2 = targetList [0].transform.position;
			if (pos1.x < pos2.x) {
				fsm.ctrl.turnRight ();
			} else if (pos1.x > pos2.x) {
				fsm.ctrl.turnLeft ();
			}
		}
		foreach (RoleController targetCtrl in targetList) {
			// Marks every target as hit by a skill at the effect event, before the process event
			// applies damage.
			targetCtrl.isSkills = true;
		}
	}

	/// <summary>
	/// 2 - 发送技能
	/// </summary>
	private void processSkill ()
	{
		//添加技能受击特效
		string[] effInfo = skillInfo.AnimEffect;
		string effectName = effInfo [2];
		string effectPoint = effInfo [3];
		foreach (RoleController targetCtrl in targetList) {
			// Damage for each target comes from skillHurtFormula with factor 1 and is applied
			// through beHit as SKILL_ATTACK. The hit effect spawns only on targets still alive
			// afterwards.
			float dhp = heroCtrl.skillHurtFormula (skillInfo, targetCtrl, 1f);
			targetCtrl.beHit (fsm.ctrl, dhp, false, AttackType.SKILL_ATTACK);

			if (targetCtrl.curBattle[(int)SpecNames.Enum_BattleProp.HP_CURRENT] > 0 && !targetCtrl.getCurStateName ().Equals ("DIE") && !effectName.Equals ("null")) {
				
                Object effect = FennoDex.Resource.ResourceManager.Instance.loadFromBundle(effectName, effectName + ".prefab");
				if (effect == null) {
					Logger.e ("BattleHeroCycleSkillState : Can not find this effect prefab which name is " + effectName + ", and the skill id is " + skillInfo.Id);
				} else {
					GameObject effGo = GameObject.Instantiate (effect) as GameObject;
					LuaUtil.initGameObject (effGo, targetCtrl.avatorCtrl.getComponent (effectPoint).transform, effectName);
					SkillEffectController effectCtrl = effGo.GetComponent<SkillEffectController> ();
					effectCtrl.play (false);
				}
			}
		}
	}

	/// <summary>
	/// 3 - 发送技能附带BUFF 
	/// </summary>
	private void processBuff ()
	{
		string[] buffInfo = skillInfo.BuffList;
		foreach (RoleController targetCtrl in targetList) {
			if (targetCtrl.curBattle[(int)SpecNames.Enum_BattleProp.HP_CURRENT] > 0 && !targetCtrl.getCurStateName ().Equals ("DIE")) {
				// Each non-"null" buff id in BuffList is looked up and attached at skillLv.
				// Missing specs are logged and skipped, and dead or dying targets get no buffs.
				for (int j = 0; j < buffInfo.Length; j++) {
					string buffId = buffInfo [j];
					if (!buffId.Equals ("null")) {	
						IBuff buffItem = FennoDexApplication.getSpecItem<IBuff> (buffId);
						if (buffItem == null) {
							Logger.e ("BattleHeroCycleSkillState : Can not find this buff which id is " + buffId + ", and the skill id is " + skillInfo.Id);
						} else {                            
							targetCtrl.attachBuff (buffItem, skillLv, fsm.ctrl, true, 1);   
						}
					}				
				}
			}
		}
	}

	//计算技能目标
	private List<RoleController> getTargets ()
	{
		// Target codes: 0 caster, 1 opposing side's current target, 2 own side's current target,
		// 3–5 living allies of one job, 6 all living allies, 7 one random living ally, 8 the first
		// ally after sorting with heroComparer. Other codes log an error and return an empty list.
		int targetType = skillInfo.Target;
		List<RoleController> targets = new List<RoleController> ();
		if (targetType == 0) {
			targets.Add (fsm.ctrl);
		} else if (targetType == 1) {
			targets.Add (enemyTarget);
		} else if (targetType == 2) {
			targets.Add (allyTarget);
		} else if (targetType == 3) {
			foreach (BattleHeroController item in this.allyTable[(int)IHero.HeroJob.IHERO_JOB_WARRIOR]) {				
				targets.Add (item);
			}
		} else if (targetType == 4) {
			foreach (BattleHeroController item in this.allyTable[(int)IHero.HeroJob.IHERO_JOB_MAGIC]) {
				targets.Add (item);
			}
		} else if (targetType == 5) {
			foreach (BattleHeroController item in this.allyTable[(int)IHero.HeroJob.IHERO_JOB_PRIEST]) {
				targets.Add (item);
			}
		} else if (targetType == 6) {
			foreach (BattleHeroController item in this.allyHeroList) {
				targets.Add (item);
			}
		} else if (targetType == 7) {
			// With int bounds, Random.Range excludes the upper bound, so it picks an index from 0
			// to Count-1.
			targets.Add (allyHeroList [Random.Range (0, allyHeroList.Count)]);
		} else if (targetType == 8) {
			allyHeroList.Sort (new System.Comparison<BattleHeroController> (heroComparer));
			// The sort is ascending, so index 0 holds the ally with the smallest
			// getBattleProperty(3) / battleProperty[2].
			targets.Add (allyHeroList [0]);
		} else {
			Logger.e ("This skill's target is not support. which id is " + skillInfo.Id);
		}
		return targets;
	}

	private int heroComparer (HeroController left, HeroController right)
	{
		// Equal ratios compare as 0; otherwise the larger ratio sorts later, so ratios 0.3 and 0.8
		// order as 0.3 first.
		if (left.getBattleProperty (3) / left.battleProperty [2] == right.getBattleProperty (3) / right.battleProperty [2]) {
			return 0;
		}
		return left.getBattleProperty (3) / left.battleProperty [2] > right.getBattleProperty (3) / right.battleProperty [2] ? 1 : -1;
	}

}
