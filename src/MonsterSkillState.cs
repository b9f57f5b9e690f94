/*
 * Runs one monster skill, driven by animation events. onEnter picks the skill id at skillIdx from
 * SkillList, or from NewSkillList when kuang is set. It loads the ISkill spec, plays its animation
 * and chooses targets. The "effect" event spawns the caster-side effect. "process" damages the
 * targets chosen on entry and spawns hit effects. "continued" attaches buffs to a newly chosen
 * target list. "over" pushes ATTACK_WAIT. isSkilling is true from entry until exit.
 */
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Action;
using FennoDex.Log;
using FennoDex.Application;
using FennoDex.Util;
using com.model.bean.game.spec;
using FennoDex.Resource;

public class MonsterSkillState : MonsterState
{
    /// <summary>
    /// ctrlRoot taken as a BattleController; getTargets and the camera shake read from it.
    /// </summary>
    private BattleController battleController;
    private List<RoleController> targetList;
    private ISkill skillSpec;
    private float skillHurt;

    public MonsterSkillState()
    {
        name = "SKILL";
    }

	public override void handleAnimationEvent(string eve)
    {
        // "skill1-effect" gives head "skill1" and action "effect"; an event without "-" makes
        // IndexOf return -1 and Substring throw.
        int idx = eve.IndexOf("-");
        string head = eve.Substring(0, idx);
        string action = eve.Substring(idx + 1);
		if (head.StartsWith("skill")||head.StartsWith("attack"))
        {
            if (action.Equals("effect"))
            {
                startSkill();
            }
            else if (action.Equals("process"))
            {
                processSkill();
            }
            else if (action.Equals("continued"))
            {
                processBuff();
            }
            else if (action.Equals("over"))
            {
				// These two skills shake the camera before the state moves on.
				if(skillSpec.Id.Equals("skill-4071") || skillSpec.Id.Equals("skill-4072"))
				{
					battleController.shockScreen("CameraShake");
				}
                fsm.ctrl.pushState("ATTACK_WAIT");
            }
        }
    }
    public override void onEnter()
    {
        battleController = fsm.ctrl.ctrlRoot as BattleController;
        fsm.ctrl.isSkilling = true;
        fsm.ctrl.GetComponent<ActionProcessor>().reset();
        // Assumes the controller is a BattleMonsterController.
        BattleMonsterController bmc=fsm.ctrl as BattleMonsterController;
		if(!bmc.kuang){
			string skillId = this.fsm.ctrl.spec.SkillList[fsm.ctrl.skillIdx];
			// A "null" id leaves skillSpec holding whatever it held before.
			if (skillId.Equals("null"))
			{
			}
			else
			{
				skillSpec = FennoDexApplication.getSpecItem<ISkill>(skillId);
			}
		}else{
			string skillId = this.fsm.ctrl.spec.NewSkillList[fsm.ctrl.skillIdx];
			if (skillId.Equals("null"))
			{
			}
			else
			{
				skillSpec = FennoDexApplication.getSpecItem<ISkill>(skillId);
			}
		}

        // Only when no spec is held at all does the state pop itself.
        if (skillSpec == null)
        {
            fsm.ctrl.popState(name);
            return;
        }

		skillHurt = skillSpec.AffectValue;
        // Targets are chosen right after the animation starts and are kept for processSkill.
        fsm.ctrl.setBaseAnimation(skillSpec.Animation, 1f);
		// 获取攻击目标
        targetList = getTargets();
    }
    public override void run()
    {
    }
    public override void onExit()
    {
        fsm.ctrl.isSkilling = false;
        fsm.ctrl.skillWait = false;
    }


    //招式动画开始 加载特效
    private void startSkill()
    {
        // AnimEffect layout: [0] caster effect prefab, [1] caster attach point, [2] hit effect
        // prefab, [3] hit attach point; the string "null" means none.
        string[] effs = skillSpec.AnimEffect;

        string prefabName = effs[0];
        if (!prefabName.Equals("null"))
        {
            // For a name N this loads asset N.prefab from bundle N.
            UnityEngine.Object prefab = ResourceManager.Instance.loadFromBundle(prefabName, prefabName + ".prefab");
            if (prefab == null)
            {
                Logger.e("MonsterSkillState : Can not find this effect prefab which name is " + prefabName + ", and the skill id is " + skillSpec.Id);
                return;
            }
            GameObject eff = GameObject.Instantiate(prefab) as GameObject;
            // 如果是相对自身加载的特效
            string pname = effs[1];
            // With no attach point the effect is instantiated but not parented through
            // initGameObject.
            if (!pname.Equals("null"))
            {
                LuaUtil.initGameObject(eff, fsm.ctrl.avatorCtrl.getComponent(pname).transform, prefabName);
            }
			// Sound1 plays only when a caster effect exists, on the caster's avatar.
			if(skillSpec.Sound1!=string.Empty&&skillSpec.Sound1!="null")
				AudioManager.instance.playSound(skillSpec.Sound1,fsm.ctrl.avator,false,1f);
            SkillEffectController sec = eff.GetComponent<SkillEffectController>();
            // The caster effect follows the caster's facing; hit effects always play with false.
            sec.play(fsm.ctrl.isRight);
        }
    }

    // 招式效果开始 加载buff效果 计算战斗数值 添加Buff
    private void processSkill()
    {
        string[] effs = skillSpec.AnimEffect;

        string prefabName = effs[2];
        string pname = effs[3];
        // A missing hit prefab only skips that target's effect; damage is already applied.
        foreach (RoleController rc in targetList)
        {
            float hurtValue = fsm.ctrl.skillHurtFormula(skillSpec, rc, 1f);
            // Damage goes to every target first. The hit effect is spawned only if effs[2] names a
            // prefab and the target still has curBattle[2] above zero and is not in DIE after this
            // hit.
            rc.beHit(fsm.ctrl, hurtValue, false, AttackType.SKILL_ATTACK);
            // 死亡不处理
            if (!prefabName.Equals("null") && rc.curBattle[2] > 0 && !rc.getCurStateName().Equals("DIE"))
            {
                UnityEngine.Object prefab = ResourceManager.Instance.loadFromBundle(prefabName, prefabName + ".prefab");
                if (prefab == null)
                {
                    Logger.e("MonsterSkillState : Can not find this effect prefab which name is " + prefabName + ", and the skill id is " + skillSpec.Id);
                    continue;
                }
                GameObject eff = GameObject.Instantiate(prefab) as GameObject;
                // 如果是相对自身加载的特效
                if (!pname.Equals("null"))
                {
                    LuaUtil.initGameObject(eff, rc.avatorCtrl.getComponent(pname).transform, prefabName);
                }
				// Sound2 plays on the caster's avatar, once for each target that gets a hit
				// effect.
				if(skillSpec.Sound2!=string.Empty&&skillSpec.Sound2!="null")
					AudioManager.instance.playSound(skillSpec.Sound2,fsm.ctrl.avator,false,1f);
                SkillEffectController sec = eff.GetComponent<SkillEffectController>();
                sec.play(false);
            }
        }
    }


    // 处理Buff效果
    private void processBuff()
    {
        // Chosen again at buff time, so it can differ from the list used for damage if the current
        // enemy target changed.
        List<RoleController> rcList = getTargets();
        string[] buffs = skillSpec.BuffList;
        foreach (RoleController rc in rcList)
        {
            // 死亡不处理
            if (rc.curBattle[2] > 0 && !rc.getCurStateName().Equals("DIE"))
            {
                for (int j = 0; j < buffs.Length; j++)
                {
                    string buffId = buffs[j];
                    // Each "null" entry is skipped; an unknown buff id is logged and skipped
                    // without stopping the others.
                    if (!buffId.Equals("null"))
                    {
                        IBuff buff = FennoDexApplication.getSpecItem<IBuff>(buffId);
                        if (buff == null)
                        {
                            Logger.e("MonsterSkillState : Can not find this buff which id is " + buffId + ", and the skill id is " + skillSpec.Id);
                            continue;
                        }
                        rc.attachBuff(buff, 1, fsm.ctrl, true,1);
                    }
                }
            }
        }
    }
    // 获取技能目标
    private List<RoleController> getTargets()
    {
        int target = skillSpec.Target;
        List<RoleController> targetList = new List<RoleController>();
        if (target == 0)    // 0自己一人
        {
            // Codes 0 and 2 both give the caster alone.
            targetList.Add(fsm.ctrl);
        }
        else if (target == 1)   // 1敌人当前目标一人
        {
            targetList.Add(battleController.curEnemyTarget);
        }
        else if (target == 2)   // 2友方自己一人
        {
            targetList.Add(fsm.ctrl);
        }
        else if (target == 3)  // 3 友方场上第二位
        {
            // Codes 3 to 5 take every controller in teamTable slots 1 to 3; each element must be a
            // BattleHeroController.
            foreach (BattleHeroController hc in battleController.teamTable[1])
            {
                targetList.Add(hc);
            }
        }
        else if (target == 4)  // 4 友方场上第三位
        {
            foreach (BattleHeroController hc in battleController.teamTable[2])
            {
                targetList.Add(hc);
            }
        }
        else if (target == 5)  // 5 友方场上第四位
        {
            foreach (BattleHeroController hc in battleController.teamTable[3])
            {
                targetList.Add(hc);
            }
        }
        else if (target == 6)   // 6 友方全体
        {
			foreach (BattleHeroController hc in battleController.teamList)
            {
                targetList.Add(hc);
            }
        }
        else
        {
            // An unsupported code returns an empty list, so the skill affects no one.
            Logger.e("This skill's target is not support. which id is " + skillSpec.Id);
        }
        return targetList;
    }
}
