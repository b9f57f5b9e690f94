/*
 * Drives a battle monster on top of MonsterController: it loads the avatar and shadow on reload,
 * forwards animation events to the current state, and ignores hits and property changes until the
 * owning BattleController has started. Two cycling pools hand out melee and ranged attack slots to
 * attackers by job. battleHurtFormula combines a critical roll, strength against defence, counter
 * rate and, in world or newbie PVE, element rate, while skillHurtFormula adds flat, percent and
 * power parts. Update runs the state machine, drops the shadow on death and regenerates HP and MP
 * every five seconds. While kuang is set, new buffs are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Resource;
using FennoDex.Cache;
using FennoDex.Util;

public class BattleMonsterController : MonsterController
{
	public GameObject shadowPrefab;
	public Transform attackTrans;
	public Transform leftOTAttackPos;
	public Transform rightOTAttackPos;
	public List<Transform> meleeAttackPosList;
	public List<Transform> remoteAttackPosList;
	
	/// <summary>
	/// Working copies of the public position lists: each getter takes from the front and refills
	/// from the public list when empty, so slots are handed out round-robin, e.g. with three melee
	/// slots the fourth call returns the first again. An empty public list makes the getter throw.
	/// </summary>
	private List<Transform> meleeAttackPosTempList = new List<Transform>();
	private List<Transform> remoteAttackPosTempList = new List<Transform>();
	private GameObject shadow;
	/// <summary>
	/// Seconds since the last regeneration tick; reset to 0 at each tick.
	/// </summary>
	private float recoveryTimer = 0;
	/// <summary>
	/// Taken from ctrlRoot in Start; used by the started checks in modifyBattleProperty, beHit and
	/// battleHurtFormula.
	/// </summary>
	private BattleController battleCtrl;
	
	/// <summary>
	/// Loads the prefab from the bundle on every access; nothing is kept here.
	/// </summary>
	public GameObject kuangBao {
	get {
			GameObject monsterPrefab = ResourceManager.Instance.loadFromBundle("me-5", "me-5.prefab") as GameObject;
			return monsterPrefab;
		}
	}
	
	public Transform getMeleeAttackPos {
	get {
			if (meleeAttackPosTempList.Count == 0) {
				foreach(Transform pos in meleeAttackPosList) {
					meleeAttackPosTempList.Add(pos);
				}
			}
			
			Transform result = meleeAttackPosTempList[0];
			meleeAttackPosTempList.RemoveAt(0);
			return result;
		}
	}
	
	public Transform getRemoteAttackPos {
	get {
			if (remoteAttackPosTempList.Count == 0) {
				foreach(Transform pos in remoteAttackPosList) {
					remoteAttackPosTempList.Add(pos);
				}
			}
			
			Transform result = remoteAttackPosTempList[0];
			remoteAttackPosTempList.RemoveAt(0);
			return result;
		}
	}
	
	public Transform ChaseTargetTrans { get ; set ; }
	
	public bool kuang { get ; set ; }
	
	protected void Start()
	{
		base .Start();
		battleCtrl = ctrlRoot as BattleController;
	}
	
	/// <summary>
	/// Job 1 gets a melee slot; any other job value gets a remote slot.
	/// </summary>
	public Transform getAttackPos(int job) 
	{
		if (job == 1) {
			return getMeleeAttackPos;
		} else {
			return getRemoteAttackPos;
		}
	}
	
	public override void foreGround()
	{
		isForeGround = true;
	}

	public override void backGround()
	{
		isForeGround = false;
	}
	
	public bool changeLimit()
	{ 
		if (avator != null)
		{
			// Plays only the first FlashController in group 2; the method returns true whether or
			// not one was found.
			FlashController[] flashs = avator.GetComponents<FlashController>();
			for (int i = 0 ; i < flashs.Length; i++)
			{
				if (flashs[i].group == 2)
				{
					flashs[i].play();
					break;
				}
			}
		}
		
		return true;
	}
	
	public override void attachBuff(IBuff buffSpec, int lv, RoleController origCtrl, bool isActive, int consumeBubbleNum)
	{
		if (kuang) {
			return;
		}
		
		base.attachBuff(buffSpec, lv, origCtrl, isActive, consumeBubbleNum);
	}
	
	protected override void onReload()
	{
		if (avator == null) {
			// The avatar is created only once; later reloads just set Loaded.
			avator = CacheManager.loadGameObject(spec.Type, spec.Type);
			avatorCtrl = avator.GetComponent<RoleAvatorController>();
			if (spec == null) {
				avatorCtrl.updateMonsterAvator(1, 2);
			} else {
				string result = spec.Type;
				// The avatar number is the text after the first hyphen, e.g. a Type of "m-12"
				// gives 12; with no hyphen IndexOf returns -1 and the whole string is parsed.
				int i = result.IndexOf("-");
				result = result.Substring(i + 1);  
				avatorCtrl.updateMonsterAvator(int.Parse(result), spec.Idx);
			}
			
			avatorCtrl.baseAnimation = baseAnimation;
			avatorCtrl.rate = rate;
			LuaUtil.initGameObject(avator, transform, spec.Type);
			avatorCtrl.exchangeLayer(avator, gameObject.layer);
			avatorCtrl.animationCallback = new RoleAvatorController.CALLBACK(handleAnimationEvent);
			animationObj = avatorCtrl.getAnimationObject();
			
			if (isRight) {
				avatorCtrl.turnRightImpl();
			} else {
				avatorCtrl.turnLeftImpl();
			}
			
			shadow = Instantiate(shadowPrefab) as GameObject;
			LuaUtil.initGameObject(shadow, transform, "shadow");
			// Shadow size grows with Volume, e.g. Volume 1 gives scale 2.
			shadow.transform.localScale = Vector3.one * (spec.Volume + 1);
		}
		Loaded = true ;
	}
	
	protected override void onUnload()
	{
		base.onUnload();
		if (shadow != null) {
			DestroyImmediate(shadow);
		}
	}
	
	private void handleAnimationEvent(string eve)
	{
		// Events are forwarded only while the current state is a MonsterState.
		MonsterState state = fsm.getCurState() as MonsterState;
		if (state != null) {
			state.handleAnimationEvent(eve);
		}
	}
	
	public override void modifyBattleProperty(int propertyType, float val, bool critical)
	{
		// Before the battle starts, property changes are dropped, just as beHit drops hits.
		if (!battleCtrl.isStarted) {
			return;
		}
		
		base.modifyBattleProperty(propertyType, val, critical);
	}

	public override void beHit(IPropertyObject attacker, float value, bool critical, AttackType attackType)
	{
		if (!battleCtrl.isStarted) {
			return;
		}
		
		base.beHit(attacker, value, critical, attackType);
	}
	
	public override void turnRight()
	{
		base.turnRight();
		Quaternion target;
		target = new Quaternion();
		// Facing right turns the attack transform 180 degrees about Y; turnLeft resets it to
		// identity.
		target.eulerAngles = new Vector3(0, -180, 0);
		attackTrans.localRotation = target;
	}
	
	public override void turnLeft()
	{
		base.turnLeft();
		attackTrans.localRotation = Quaternion.identity;
	}
	
	public override float battleHurtFormula(RoleController target, out bool isCritical)
	{	
		float result = 0;
		float rndVal = UnityEngine.Random.Range(0.0f, 1.0f);
		// Crit chance is own extended property 1 minus the target's property 3, e.g. 0.3 - 0.1
		// means a roll of 0.2 or less crits.
		float criticalProb = getExtendProperty(1) - target.getExtendProperty(3);
		if (rndVal <= criticalProb) {
			isCritical = true;
		} else {
			isCritical = false;
		}
		
		float strengthHurt = getBattleProperty(1) - target.getBattleProperty(2);
		float criticalRate = 1;
		float elementRate = 1;
		// Counter rate is 1 plus own extended property 5 minus the target's property 6.
		float counterRate = 1 + getExtendProperty(5) - target.getExtendProperty(6);
		if (isCritical) {
			criticalRate = getExtendProperty(2) - target.getExtendProperty(4);
		}
		
		// Element bonus is a percent difference on the level's element, e.g. 20 against 5 makes
		// elementRate 1.15.
		if (battleCtrl.battleType == BattleType.BT_PVE_WORLD || battleCtrl.battleType == BattleType.BT_PVE_NEWB) {
			int elementIndex = 0;
			BattlePVENewbController pveNewbCtrl = ctrlRoot as BattlePVENewbController;
			if (pveNewbCtrl != null) {
				elementIndex = pveNewbCtrl.levelSpec.Elemnent;
			} else {
				BattlePVEWorldController pveWorldCtrl = ctrlRoot as BattlePVEWorldController;
				elementIndex = pveWorldCtrl.levelSpec.Elemnent;
			}
			elementRate += (getElementProperty(elementIndex) - target.getElementProperty(elementIndex)) * 0.01f;
		}
		
		// Negated so damage is a negative HP change, e.g. strength 100 against defence 40 with
		// critical rate 1.5 gives -90; CeilToInt rounds toward zero, and a result of 0 or more
		// becomes -1, so each hit deals at least 1.
		result = - strengthHurt * criticalRate * counterRate * elementRate;
		result = Mathf.CeilToInt(result);
		
		if (result >= 0) {
			result = -1;
		}
		
		return result;
	}
	
	public override float skillHurtFormula(ISkill skillSpec, RoleController target, float hurtRate)
	{
		float result = 0;
		// For ADD_MP skills the MP change is applied to the target here and 0 is returned; other
		// skills return the amount, scaled by the target's property 3, for the caller to apply.
		if(skillSpec.AffectType == (int)AffectType.ADD_MP) { //技能加mp,存在小于0的情况
			float val = 0;
			val += skillSpec.AffectValue;
			val += skillSpec.AffectPercent * target.getBattleProperty(4);
			val += getBattleProperty(1) * skillSpec.PowerAffectRate;
			target.modifyBattleProperty(4, val, false);
			Debug.Log("SkillHurtFormula: skill's id is " + skillSpec.Id + ", skill mp hurt is " + val);
		} else {
			result += skillSpec.AffectValue;
			result += skillSpec.AffectPercent * target.getBattleProperty(3);
			result += getBattleProperty(1) * skillSpec.PowerAffectRate;
			Debug.Log("SkillHurtFormula: skill's id is " + skillSpec.Id + ", skill hp hurt is " + result);
		}
		
		return result;
	}
	
	void Update()
	{
		fsm.run();
		BattleController ctrl = ctrlRoot as BattleController;
		// Checked every frame, even before the battle starts, so the shadow disappears as soon as
		// the monster enters DIE.
		if (getCurStateName().Equals("DIE") && shadow != null) {
			DestroyImmediate(shadow);
		}
		
		if (!ctrl.isStarted) {
			return;
		}
		
		recoveryTimer += Time.deltaTime;
		
		// Every 5 seconds of started battle, a living monster regains HP and MP equal to its
		// battle properties 5 and 6, when these are positive.
		if (recoveryTimer >= 5 && !getCurStateName().Equals("DIE")) {
			recoveryTimer = 0;
			if (getBattleProperty(5) > 0) {
				modifyBattleProperty((int)PropertyType.PT_HP, getBattleProperty(5), false);
				isRevBlood = true;
			}
			
			if (getBattleProperty(6) > 0) {
				modifyBattleProperty((int)PropertyType.PT_MP, getBattleProperty(6), false);
				isRevBlood = true;
			}
		}
	}
}
