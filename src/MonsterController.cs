/*
 * Represents a monster in battle. setData copies the spec's battle and extend properties into the
 * base-class arrays, and a lazily created MonsterFSM runs its behaviour through states chosen by
 * name in pushState. Incoming hits pass through beHit, which lets each buff adjust the value, then
 * through beHitImpl and hurt, which route to modifyBattleProperty and push DIE when the value runs
 * out outside the Home scene. modifyBattleProperty needs the avatar that onReload loads. Buffs
 * live in buffTable with increasing ids and are replaced when the same spec is attached again.
 */
using System;
using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.model.thrift.global;
using FennoDex.Application;
using FennoDex.Cache;
using FennoDex.Resource;
using FennoDex.Util;
using FennoDex.StateMachine;
using UnityEngine;


public class MonsterController : RoleController {

	public IMonster data { get; set; }
	public int beContinuedCritical { get; set; }

	/// <summary>
	/// True only when beContinuedCritical is exactly 2.
	/// </summary>
	public bool isExchangeTarget {
		get {
			return this.beContinuedCritical == 2;
		}
	}
	public bool isSkilling { get; set; }
	public int skillIdx { get; private set; }
	public bool hong{ get; set; }
	public bool skillWait{ get; set; }
	// 禁用技能
	public bool isScilence{ get; set; }
	public bool isRevBlood{ get; set; }
	private int nextBuffId;
	protected MonsterFSM _fsm;

	/// <summary>
	/// Created on first access with ctrl pointing back at this controller, so reads never return
	/// null unless the setter stores null.
	/// </summary>
	protected MonsterFSM fsm {
		get {
			if (_fsm == null) {
				_fsm = new MonsterFSM();
				_fsm.ctrl = this;
			}
			return _fsm;
		}
		set {
			_fsm = value;
		}
	}

	public GameObject avator { get; set; }

	public IMonster spec{ get; set; }

	public int attackTimes{ get; set; }

	public string curScene{ get; set; }

	// Use this for initialization
	protected void Start() {
		this.myTrans = transform;
	}

	public virtual void setData(IMonster data) {
		// data and spec end up as the same object. The battleProperty, curBattle and
		// extendProperty arrays must be at least as long as the spec arrays.
		this.data = this.spec = data;
		this.curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;

		int[] battlePropertyArray = this.spec.BattleProperty;
		for (int i = 0; i < battlePropertyArray.Length; i++) {
			int battleProperty = battlePropertyArray[i];
			this.battleProperty[i] = battleProperty;
			this.curBattle[i] = battleProperty;
		}
		//氪金系统调整boss的血量
		DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
		// DCity must be present in Variables, or the check throws. Only curBattle[2] is scaled,
		// while battleProperty keeps the base. For example, a base of 1000 with multiplier 1.5
		// starts at 1500 while the cap used by modifyBattleProperty stays 1000.
		if (city.MonsterHpMap != null && city.MonsterHpMap.ContainsKey(this.spec.Id)) {
			this.curBattle[2] *= (float)city.MonsterHpMap[this.spec.Id];
		}

		float[] extendPropertyArray = this.spec.ExtendProperty;
		for (int i = 0; i < extendPropertyArray.Length; i++) {
			float extendProperty = extendPropertyArray[i];
			this.extendProperty[i] = extendProperty;
		}
	}

	public override void pushState(string name, Dictionary<string, object> param = null, bool immediate = true) {
		MonsterState state = null;
		// MOVE_ATTACK needs both target and position in param. It pushes attack, attack-wait and
		// move in that order, and only the last push is immediate.
		if (name.Equals("MOVE_ATTACK")) {
			state = new MonsterAttackState();
			state.param.Add("target", param["target"]);
			fsm.pushState(state, false);

			state = new MonsterAttackWaitState();
			fsm.pushState(state, false);

			state = new MonsterMoveState();
			state.param.Add("position", param["position"]);
			fsm.pushState(state, true);
		}
		else if (name.Equals("CHASE_ATTACK")) {
			state = new MonsterAttackState();
			fsm.pushState(state, false);

			state = new MonsterAttackWaitState();
			fsm.pushState(state, false);

			state = new MonsterChaseState();
			// Without param, the chase state's parameters are cleared; with param, newSpeed must
			// be present.
			if (param != null) {
				state.param.Add("newSpeed", param["newSpeed"]);

			}
			else {
				state.param.Clear();
			}
			fsm.pushState(state, true);
		}
		else {
			// Every other name maps to one state. An unknown name returns without pushing
			// anything, and every param entry is copied into the new state.
			string stateName = name;
			switch (stateName) {
				case "NORMAL":
					state = new MonsterNormalState();
					break;
				case "ATTACK":
					state = new MonsterAttackState();
					break;
				case "DIE":
					state = new MonsterDieState();
					break;
				case "DIZZINESS":
					state = new MonsterDizzinessState();
					break;
				case "MOVE_REPEAT":
					state = new MonsterMoveRepeatState();
					break;
				case "MOVE":
					state = new MonsterMoveState();
					break;
				case "SKILL":
					state = new MonsterSkillState();
					break;
				case "SKILL1":
					state = new MonsterOTAnimatorState();
					break;
				case "CHASE":
					state = new MonsterChaseState();
					break;
				case "ATTACK_WAIT":
					state = new MonsterAttackWaitState();
					break;
				case "OT":
					state = new MonsterOTState();
					break;
				//新手时怪物移动到原地
				case "Begin":
					state = new MonsterToBeginState();
					break;
				default:
					return;
			}
			if (param != null) {
				foreach (string key in param.Keys) {
					state.param.Add(key, param[key]);
				}
			}
			// Only this branch honours the immediate argument.
			fsm.pushState(state, immediate);
			return;
		}
	}

	public override void run() {
		if (this.fsm != null) {
			this.fsm.run();
		}
	}

	public override void popState(string name) {
		this.fsm.popState(name);
	}

	public override State getCurState() {
		return this.fsm.getCurState();
	}

	public override void clearState() {
		this.fsm.clearState();
	}

	public override float getBattleProperty(int type) {
		// type is 1-based. The result is the base value scaled by the percent bonus plus the fixed
		// bonus: base 100, percent 0.2 and fixed 5 give 125.
		return this.battleProperty[type - 1] * (1 + this.percentBattle[type - 1]) + this.fixedBattle[type - 1];
	}

	public override float getElementProperty(int type) {
		// Monsters have no element properties, so every type reads as 0.
		return 0;
	}

	public override float getExtendProperty(int type) {
        return this.extendProperty[type - 1] * (1 + this.percentExtend[type - 1]) + this.fixedExtend[type - 1];
	}

	public override void modifyBattleProperty(int propertyType, float val, bool critical) {
		Debug.Log("----------- ModifyBattleProperty ------------");
		Debug.Log("BeHiter is " + spec.Id);
		Debug.Log("Property type is " + propertyType);
		Debug.Log("Value is " + val);
		Debug.Log("Critical is " + critical);
		Debug.Log("----------- ModifyBattleProperty ------------");

		// realValue keeps the unclamped amount, and this is the number that gets displayed.
		int realValue = (int)val;
		// Nothing changes while no avatar is loaded, because the display anchors come from the
		// avatar controller.
		if (this.avatorCtrl != null) {
			// val is a delta, and the result stops at 0 going down. Going up, the result is capped
			// at the base value and val is cut to the real gain: current 90, base 100 and val 20
			// give current 100 and val 10.
			this.curBattle[propertyType - 1] = this.curBattle[propertyType - 1] + val;
			if (this.curBattle[propertyType - 1] < 0) {
				val += this.curBattle[propertyType - 1];
				this.curBattle[propertyType - 1] = 0;
			}
			else if (this.curBattle[propertyType - 1] > this.battleProperty[propertyType - 1]) {
				val -= this.curBattle[propertyType - 1] - this.battleProperty[propertyType - 1];
				this.curBattle[propertyType - 1] = this.battleProperty[propertyType-1];
			}

			// Changes within 0.001 of zero show no number.
			if (val < -0.001 || val > 0.001) {
				Transform hurtTrans = this.avatorCtrl.getComponent("ae-5").transform;
				GameObject effectHurtTitle = CacheManager.loadGameObject("Global", "EffectTitle");
				// For plain hits, the anchor depends on index, which is set from the attacking
				// hero. Index 6 also applies during a blood-return hit.
				if (!isRevBlood && !isSkills && !isBuff && index == 1) {
					effectHurtTitle.initGameObject(this.avatorCtrl.getComponent("ae-8").transform, "EffectTitle");
				}
				else if (!isRevBlood && !isSkills && !isBuff && index == 2) {
					effectHurtTitle.initGameObject(this.avatorCtrl.getComponent("ae-11").transform, "EffectTitle");
				}
				else if (!isRevBlood && !isSkills && !isBuff && index == 3) {
					effectHurtTitle.initGameObject(this.avatorCtrl.getComponent("ae-9").transform, "EffectTitle");
				}
				else if (!isRevBlood && !isSkills && !isBuff && index == 4) {
					effectHurtTitle.initGameObject(this.avatorCtrl.getComponent("ae-10").transform, "EffectTitle");
				}
				else if (!isRevBlood && !isSkills && !isBuff && index == 5) {
					effectHurtTitle.initGameObject(this.avatorCtrl.getComponent("ae-7").transform, "EffectTitle");
				}
				else if (!isSkills && !isBuff && index == 6) {
					effectHurtTitle.initGameObject(this.avatorCtrl.getComponent("ae-6").transform, "EffectTitle");
				}
				else if (!isRevBlood && !isSkills && !isBuff && index == 7) {
					effectHurtTitle.initGameObject(this.avatorCtrl.getComponent("ae-12").transform, "EffectTitle");
				}
				else if (!isRevBlood && !isSkills && !isBuff && index == 8) {
					effectHurtTitle.initGameObject(this.avatorCtrl.getComponent("ae-13").transform, "EffectTitle");
				}
				else if (!isRevBlood && !isSkills && !isBuff && index == 9) {
					effectHurtTitle.initGameObject(this.avatorCtrl.getComponent("ae-5").transform, "EffectTitle");
				}
				else if (isRevBlood && !isSkills && !isBuff) {
					// A blood-return hit uses its own anchor and clears isRevBlood, so the flag
					// covers a single change.
					effectHurtTitle.initGameObject(this.avatorCtrl.getComponent("ae-12").transform, "EffectTitle");
					isRevBlood = false;
				}
				else {
					// Skill, buff and any other hits fall back to the default anchor and clear
					// isSkills and isBuff.
					effectHurtTitle.initGameObject(hurtTrans, "EffectTitle");
					isSkills = false;
					isBuff = false;
				}
				effectHurtTitle.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
				// The number is offset forward or back along z depending on facing.
				if (this.isRight) {
					effectHurtTitle.transform.localPosition = new Vector3(0f, 0f, 0.6f);
				}
				else {
					effectHurtTitle.transform.localPosition = new Vector3(0f, 0f, -0.6f);
				}

				EffectTitleController titleController = effectHurtTitle.GetComponent<EffectTitleController>();
				if (realValue < 0) {
					realValue *= -1;
				}
				// Prefix picks the number style: lv for gains, hong for critical damage at full
				// scale, and huang otherwise.
				if (val > 0) {
					titleController.Prefix = "lv";
				}
				else if (critical) {
					titleController.Prefix = "hong";
					effectHurtTitle.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				else {
					titleController.Prefix = "huang";
				}
				titleController.Title = realValue.ToString();
			}
		}
	}

	public override void beHit(IPropertyObject attacker, float value, bool critical, AttackType attackType) {
		// Damage is taken only while curBattle[2] is positive, or at any time in the Home scene.
		// Each buff receives the value returned by the previous one.
		if (curBattle[2] > 0 || this.curScene.Equals("Home")) {
			for (int i = 0; i < this.buffTable.Count; i++) {
				BuffController buffCtrl = this.buffTable[i];
				value = buffCtrl.modifyAffectValue(attacker, value, attackType);
			}
			// The attacker is cast to RoleController to get the shake direction.
			RoleController attackerCtrl = attacker as RoleController;
			if (this.avatorCtrl != null) {
				this.avatorCtrl.shake(attackerCtrl.transform.position);
			}
			beHitImpl(attacker, value, critical);
		}
	}

	public override void beHitImpl(IPropertyObject attacker, float value, bool critical) { 
		if (curBattle[2] > 0 || this.curScene.Equals("Home")) {
			// Hero hits go through hurt with the hero's job and then record the hero's index.
			// Other attackers change the value directly and cannot trigger DIE here.
			if (attacker is HeroController) {
				HeroController attackerHero = attacker as HeroController;
				int heroType = attackerHero.spec.Job;
				hurt(value, heroType, critical);
				index = attackerHero.index;
				// 怪物被哪个角色攻击
				onBeAttacked(this, attacker as RoleController);
			}
			else {
				MonsterController attackerMonster = attacker as MonsterController;
				modifyBattleProperty((int)GameConstant.BattleProperty.CURRENT_HP, value, critical);
			}
		}
	}

	void hurt(float hurt, int type, bool critical) {
		if (type == 1) {
			isPhysics = true;
		}
		else if (type == 2) {
			isSpells = true;
		}
		modifyBattleProperty((int)GameConstant.BattleProperty.CURRENT_HP, hurt, critical);
		// Outside Home, a monster whose value drops to 0 or below enters DIE immediately and
		// reports its death. In Home, it never dies here.
		if (!this.curScene.Equals("Home") && (curBattle[2] <= 0)) {
			pushState("DIE", null, true);
			onBeKilled();
		}
	}

	protected override void onReload() {
		// The avatar is loaded once and kept until onUnload.
		if (this.avator == null) {
            this.avator = CacheManager.loadGameObject(this.spec.Type, this.spec.Type);
            this.avatorCtrl = this.avator.GetComponent<RoleAvatorController>();
			if (this.spec == null) {
                this.avatorCtrl.updateMonsterAvator(1, 2);
			}
			else {
				string typeStr = this.spec.Type;
				// The number after the first dash becomes the avatar variant: a type of M-12 gives
				// 12. A type without a dash is converted whole, and a non-numeric remainder
				// throws.
				int num = typeStr.IndexOf("-");
				typeStr = typeStr.Substring(num + 1);
                this.avatorCtrl.updateMonsterAvator(Convert.ToInt32(typeStr), this.spec.Idx);
			}
			this.avatorCtrl.baseAnimation = this.baseAnimation;
			this.avatorCtrl.rate = this.rate;
			this.avator.initGameObject(transform, this.spec.Type);
            this.avatorCtrl.exchangeLayer(avator, gameObject.layer);
            // Animation events are routed back through handleAnimationEvent to the current state.
            this.avatorCtrl.animationCallback = handleAnimationEvent;
            this.animationObj = this.avatorCtrl.getAnimationObject();
			if (this.isRight) {
                this.avatorCtrl.turnRightImpl();
			}
			else {
                this.avatorCtrl.turnLeftImpl();
			}
		}
		Loaded = true;
	}

	protected override void onUnload() {
		if (this.avator != null) {
            // The avatar returns to the cache under the same type keys used to load it. Its
            // references are dropped, so modifyBattleProperty does nothing until the next reload.
            CacheManager.unloadGameObject(this.spec.Type, this.spec.Type, this.avator);
			this.avator = null;
            this.avatorCtrl = null;
			this.animationObj = null;
		}
		Loaded = false;
	}

	void handleAnimationEvent(string eve) {
		// Events reach the current state only if it is a MonsterState; otherwise they are dropped.
		MonsterState curState = this.fsm.getCurState() as MonsterState;
		if (curState != null) {
			curState.handleAnimationEvent(eve);
		}
	}

	public void unload() {
		this.onUnload();
	}

	 public override void attachBuff(IBuff buffSpec, int lv, RoleController origCtrl, bool isActive, int consumeBubbleNum) {
		// Buffs with the same spec id are collected first and removed afterwards, because removing
		// from buffTable inside its own foreach would throw. The new buff then takes their place.
		List<BuffController> needRemovedList = new List<BuffController>();
		foreach (BuffController buffController in buffTable) {
			if (buffController.buffSpec.Id.Equals(buffSpec.Id)) {
				needRemovedList.Add(buffController);
			}
		}
		foreach (BuffController buffController in needRemovedList) {
			buffTable.Remove(buffController);
			buffController.destroy();
		}

		int effectType = buffSpec.EffectType;
		// Effect prefabs are named after the effect type: type 3 loads BE-3.prefab from bundle
		// BE-3.
		UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle("BE-" + effectType, "BE-" + effectType + ".prefab");
        GameObject buffEffectObj = Instantiate(asset) as GameObject;
        buffEffectObj.initGameObject(transform, "BE-" + effectType);
        BuffController tempBuffController = buffEffectObj.GetComponent<BuffController>();
        tempBuffController.buffSpec = buffSpec;
        tempBuffController.targetCtrl = this;
        tempBuffController.origCtrl = origCtrl;
        // The id comes from a counter that only grows, and onRemoveBuff matches on it; ids stay
        // distinct after removals.
        tempBuffController.id = nextBuffId++;
        tempBuffController.consumeBubbleNum = consumeBubbleNum;
        buffTable.Add(tempBuffController);
	}

	public override void removeAllBuff() {
		// Iterates a copy, so buffTable can change during destroy calls without breaking the loop.
		// The list itself is not cleared here.
		BuffController[] buffArray = buffTable.ToArray();
		for (int i = 0; i < buffArray.Length; i++) {
			buffArray[i].destroy();
		}
	}

	public override void onRemoveBuff(int id) {
		if (buffTable.Count < 1) {
			return;
		}
		// Removes only the first buff with the id, and an unknown id leaves the list unchanged.
		for (int i = 0; i < buffTable.Count; i++) {
			if (buffTable[i].id == id) {
				buffTable.RemoveAt(i);
				break;
			}
		}
	}

	public void fireSkill() {
		Dictionary<string, object> param = State.createParam();
		pushState("SKILL", param, true);
	}

	public bool fireSkillPrepare(int idx) {
		// A silenced monster refuses, and a skill already running counts as success. Otherwise the
		// skill is queued through skillWait and skillIdx and false is returned, because isSkilling
		// is false on this path.
		if (this.isScilence) {
			return false;
		}
		if (this.isSkilling) {
			return true;
		}

		this.skillWait = true;
		this.skillIdx = idx;
		return this.isSkilling;
	}
}
