/*
 * Implements the states of a hero's state machine, each reached through fsm.ctrl, reading its
 * inputs from the param dictionary and giving itself a name that push and pop calls match.
 * Idle-like states reset the ActionProcessor and play an idle animation. Run and die states move
 * the hero's transform by Time.deltaTime in run. Sing counts down an attack delay and then pushes
 * ATTACK. Skill fixes its targets on entry, then shows effects, deals damage and attaches buffs as
 * "skill-*" animation events arrive, and pops itself on "skill-over".
 */
using FennoDex.StateMachine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Log;
using FennoDex.Resource;

using com.model.bean.game.spec;

using UnityEngine;

using System.Collections.Generic;

public class HeroDizzinessState : HeroState
{
	public HeroDizzinessState()
		: base()
	{
		// The name is the state's key: HeroFSM.pushState calls clearStateFrom with it and
		// popState(name) removes by it, so it must match the strings other states push, such as
		// "ATTACK" or "CHASE".
		name = "DIZZINESS";
	}
	
	/// <summary>
	/// Drops pending actions before playing idle at speed 1; run and onExit do nothing, so the hero
	/// stays here until another state is pushed or this one is popped.
	/// </summary>
	public override void onEnter()
	{
		((Component)fsm.ctrl).gameObject.GetComponent<ActionProcessor>().reset();
		fsm.ctrl.setBaseAnimation("idle", 1f);
	}
	
	public override void run()
	{
	}
	
	public override void onExit()
	{
	}
}


/// <summary>
/// Same entry steps and name as HeroDizzinessState, as a separate type for battle use.
/// </summary>
public class BattleHeroDizzinessState : HeroState
{
	public BattleHeroDizzinessState()
		: base()
	{
		name = "DIZZINESS";
	}
	
	public override void onEnter()
	{
		((Component)fsm.ctrl).gameObject.GetComponent<ActionProcessor>().reset();
		fsm.ctrl.setBaseAnimation("idle", 1f);
	}
	
	public override void run()
	{
	}
	
	public override void onExit()
	{
	}
}

/// <summary>
/// NORMAL has the same entry as the dizziness states, so only the name tells them apart.
/// </summary>
public class HeroNormalState : HeroState
{
	public HeroNormalState()
		: base()
	{
		name = "NORMAL";
	}
	
	public override void onEnter()
	{
		((Component)fsm.ctrl).gameObject.GetComponent<ActionProcessor>().reset();
		fsm.ctrl.setBaseAnimation("idle", 1f);
	}
	
	public override void run()
	{
	}
	
	public override void onExit()
	{
	}
}

public class BattleHeroNormalState : HeroState
{
	public BattleHeroNormalState()
		: base()
	{
		name = "NORMAL";
	}
	
	public override void onEnter()
	{
		((Component)fsm.ctrl).gameObject.GetComponent<ActionProcessor>().reset();
		fsm.ctrl.setBaseAnimation("idle", 1f);
	}

	public override void run()
	{
	}
	
	public override void onExit()
	{
	}
}

public class BattleHeroMoveState : HeroState
{
	public BattleHeroMoveState()
		: base()
	{
		name = "MOVE";
	}
	
	public override void onEnter()
	{
		((Component)fsm.ctrl).gameObject.GetComponent<ActionProcessor>().reset();
		
		// Movement is handed to a "Game.MoveTo" event that runs at once on the hero's GameObject.
		// param must hold a Vector3 under "position", or the unboxing cast throws, and the point
		// is converted from world space into the local space of the hero's parent before it is
		// sent.
		GameEvent gameEvent = FennoDex.Util.LuaUtil.createGameEvent("Game.MoveTo");
		gameEvent.Param.Add("roleCtrl", fsm.ctrl);
		Vector3 targetPos = (Vector3)param["position"];
		targetPos = ((Component)fsm.ctrl).transform.parent.InverseTransformPoint(targetPos);
		gameEvent.Param.Add("targetPos", targetPos);
		FennoDex.Event.EventManager.Instance.pushEventAndExcute(gameEvent, ((Component)fsm.ctrl).gameObject);
	}
	
	public override void run()
	{
	}
	
	public override void onExit()
	{
	}
}

public class BattleHeroRunState : HeroState
{
	/// <summary>
	/// These fields are set in onEnter and read in run; speed is in world units per second.
	/// </summary>
	private Transform roleTrans = null;
	
	private Vector3 targetPos;
	
	private Vector2 moveDirection;
	
	private float speed = 240;
	
	public BattleHeroRunState()
		: base()
	{
		name = "RUN";
	}
	
	public override void onEnter()
	{
		targetPos = (Vector3)param["position"];
		roleTrans = fsm.ctrl.transform;
		
		// "newSpeed" must be a boxed float. The value stays in the field and is not set back to
		// 240 on a later entry.
		if(param.ContainsKey("newSpeed"))
		{
			speed = (float)param["newSpeed"];
		}
		
		// Direction is taken in the XY plane only, and z is ignored. If the hero already stands on
		// the target, normalizing gives a zero vector, and the arrival test in run passes on the
		// first frame.
		moveDirection = (Vector2)targetPos - (Vector2)roleTrans.position;
		moveDirection = moveDirection.normalized;
		// Facing changes only when the x values differ; when x is equal the current facing is
		// kept.
		if(roleTrans.position.x < targetPos.x)
		{
			fsm.ctrl.turnRight();
		}
		else if(roleTrans.position.x > targetPos.x)
		{
			fsm.ctrl.turnLeft();
		}
		
		((Component)fsm.ctrl).gameObject.GetComponent<ActionProcessor>().reset();
		fsm.ctrl.setBaseAnimation("walk", 3f);
		
		// 开启跑步音效
		fsm.ctrl.playSound("Move-1", true);
		
		// 开启跑步烟雾
		fsm.ctrl.playRunSmoke();
	}
	
	public override void run()
	{
		// Translate with no Space argument moves along the transform's own axes. For example, at
		// 60 fps one step is 240 × 1/60 = 4 units.
		roleTrans.Translate(moveDirection.x * Time.deltaTime * speed,
			moveDirection.y * Time.deltaTime * speed, 0);
		
		State curState = fsm.ctrl.getCurState();
		
		Vector3 curPos = roleTrans.position;
		// Arrival is reached once the remaining offset no longer points along moveDirection, that
		// is, the hero has reached or passed the target. Example: start x=0, target x=100,
		// direction (1,0); a step to x=104 gives (100−104)·1 = −4 ≤ 0, so x and y snap to the
		// target, z is kept, and the state pops.
		if(Vector2.Dot(targetPos - curPos, moveDirection) <= 0)
		{
			roleTrans.position = new Vector3(targetPos.x, targetPos.y, roleTrans.position.z);
			fsm.ctrl.popState(name);
			fsm.ctrl.setBaseAnimation("idle", 1f);
		}
	}
	
	/// <summary>
	/// Stops the sound and smoke that onEnter started.
	/// </summary>
	public override void onExit()
	{
		fsm.ctrl.stopSound();
		fsm.ctrl.stopRunSmoke();
	}
}

/// <summary>
/// A dying hero flies off in a random direction at 800 units per second and bounces off the
/// viewport edges. After three bounces it flies on until its root leaves the view; then dead() is
/// called and the object is deactivated.
/// </summary>
public class BattleHeroDieState : HeroState
{
	private BattleController battleCtrl;
	private BattleHeroController heroCtrl;
	private Camera curCamera;
	
	private Transform heroTrans;
	private Transform bodyTrans;
	
	private Vector3 moveDirection = Vector3.up;
	
	private float speed = 800;
	
	private int collideTimes;
	
	private bool isOutOfScreen;
	
	public BattleHeroDieState()
		: base()
	{
		name = "DIE";
	}
	
	public override void onEnter()
	{
		battleCtrl = fsm.ctrl.ctrlRoot as BattleController;
		heroCtrl = fsm.ctrl as BattleHeroController;
		curCamera = battleCtrl.cameraTrans.camera;
		
		heroTrans = fsm.ctrl.transform;
		// Bounce tests use this child's viewport position, not the root's.
		bodyTrans = fsm.ctrl.avatorCtrl.avatorObj.transform.FindChild("shenti");
		
		heroCtrl.removeAllBuff();
		heroCtrl.avatorCtrl.reset();
		heroCtrl.avatorCtrl.transform.localPosition = Vector3.zero;
		
		// Sin gives x and cos gives y, so angle 0 points straight up and π/2 points right (1,0,0).
		var radians = UnityEngine.Random.Range(0f, 2*Mathf.PI);
		
		moveDirection = new Vector3(Mathf.Sin(radians), Mathf.Cos(radians), 0);
		
		fsm.ctrl.setBaseAnimation("feile", 1f);
		fsm.ctrl.playSound("die", false);
	}
	
	public override void run()
	{
		// This guard makes dead() and SetActive(false) run once, and nothing runs after that.
		if(isOutOfScreen) return;
		
		heroTrans.Translate(speed * moveDirection * Time.deltaTime, Space.World);
		
		var viewPoint = curCamera.WorldToViewportPoint(bodyTrans.position);
		
		// Viewport coordinates lie between 0 and 1 inside the camera view. Touching the top or
		// bottom reflects y, and touching a side reflects x. First the frame's step is undone so
		// the body is back inside before the direction flips. A corner hit can pass both checks in
		// one frame, which counts as two bounces.
		if(collideTimes < 3)
		{
			if(viewPoint.y <= 0 || viewPoint.y >= 1)
			{
				collideTimes++;
				
				// 回退一步
				heroTrans.Translate(speed * -moveDirection * Time.deltaTime, Space.World);
				
				moveDirection = changeDirection(moveDirection, Vector3.up);
			}
			if(viewPoint.x <= 0 || viewPoint.x >= 1)
			{
				collideTimes++;
				// 回退一步
				heroTrans.Translate(speed * -moveDirection * Time.deltaTime, Space.World);
				
				moveDirection = changeDirection(moveDirection, Vector3.right);
			}
		}
		else
		{
			// After the third bounce, the test switches from the body child to the root transform.
			viewPoint = curCamera.WorldToViewportPoint(heroTrans.position);
			
			if(viewPoint.x >= 1 || viewPoint.y >= 1 ||
				viewPoint.x <= 0 || viewPoint.y <= 0)
			{
				heroCtrl.dead();
				fsm.ctrl.gameObject.SetActive(false);
				isOutOfScreen = true;
			}
		}
	}
	
	public override void onExit()
	{
	}
	
	/// <summary>
	/// Reflects curDir about a unit normal with r = d − 2(d·n)n. Example: d=(0.6,0.8,0), n=up gives
	/// d·n=0.8, so r=(0.6,−0.8,0).
	/// </summary>
	private Vector3 changeDirection(Vector3 curDir, Vector3 normal)
	{
		return curDir - (2 * Vector3.Dot(curDir, normal)) * normal;
	}
	
}

public class BattleHeroScareState : HeroState
{
	private GameObject obj;
	
	public BattleHeroScareState()
	{
		name = "SCARE";
	}
	
	public override void onEnter()
	{
		((Component)fsm.ctrl).gameObject.GetComponent<ActionProcessor>().reset();
		fsm.ctrl.setBaseAnimation("OTtishi", 1f);
		
		var ae8Trans = fsm.ctrl.avatorCtrl.getComponent("ae-8").transform;
		var heroCtrl = fsm.ctrl as BattleHeroController;
		// The prefab copy made here is kept in obj so that onExit can destroy it. It is handed the
		// "ae-8" joint transform and the name "scare".
		obj = GameObject.Instantiate(heroCtrl.scarePrefab) as GameObject;
		obj.initGameObject(ae8Trans, "scare");
	}
	
	public override void run()
	{
	}
	
	public override void onExit()
	{
		GameObject.Destroy(obj);
	}
	
	public override void handleAnimationEvent(string eve)
	{
		// The "over" animation event ends the state by popping it.
		if(eve.Equals("over"))
		{
			fsm.ctrl.popState(name);
		}
	}
}

public class BattleHeroSingState : HeroState
{
	private BattleController battleCtrl;
	private BattleHeroController heroCtrl;
	private RoleController targetCtrl;
	
	private Transform roleTrans;
	private Transform targetTrans;
	
	/// <summary>
	/// Random.Range(0, 2) on ints returns 0 or 1, so either entry can be chosen.
	/// </summary>
	private static string[] singAnim = {"yinchang", "yinchang2"};
	
	private float delay;
	
	private float timer;
	
	private float animRate = 0.5f;
	
	private float ratefix = 2f;
	
	private float msratefix = 2.5f;
	
	private float singRate = 0.5f;
	
	public BattleHeroSingState()
	{
		name = "SING";
	}
	
	public override void onEnter()
	{
		heroCtrl = fsm.ctrl as BattleHeroController;
		
		battleCtrl = fsm.ctrl.ctrlRoot as BattleController;
		targetCtrl = fsm.ctrl.curTargetCtrl;
		
		
		roleTrans = fsm.ctrl.transform;
		
		if(heroCtrl.isEnemy)
		{
			targetTrans = battleCtrl.curEnemyTarget.transform;
		}
		else
		{
			targetTrans = battleCtrl.curTeamTarget.transform;
		}
		
		var heroPos = fsm.ctrl.transform.position;
		var targetPos = fsm.ctrl.curTargetCtrl.transform.position;
		
		if(heroPos.x < targetPos.x)
		{
			fsm.ctrl.turnRight();
		}
		else if(heroPos.x > targetPos.x)
		{
			fsm.ctrl.turnLeft();
		}
		
		int randomAni = Random.Range(0, 2);
		
		// A positive fixedExtend[1] scales the animation speed; for example, 1.5 gives 0.5 × 1.5 =
		// 0.75. Zero or a negative value falls back to animRate.
		if (fsm.ctrl.fixedExtend[1] <= 0) {
			fsm.ctrl.setBaseAnimation(singAnim[randomAni], animRate);
		}
		else {
			fsm.ctrl.setBaseAnimation(singAnim[randomAni], animRate * fsm.ctrl.fixedExtend[1]);
		}
		
		
		
		// The note effect A-MO-1 replaces A-MO during singing, and onExit reverses the swap.
		if(fsm.ctrl.avatorCtrl != null)
		{
			// 开启音符光效
			fsm.ctrl.avatorCtrl.getComponent("A-MO-1").SetActive(true);
			fsm.ctrl.avatorCtrl.getComponent("A-MO").SetActive(false);
		}
		
		var curHp = fsm.ctrl.curBattle[3];
		var totalHp = fsm.ctrl.battleProperty[3];
		
		var hpRate = curHp / totalHp;
		
		// The bar length grows with lost HP. Example: extendProperty[1]=2 and hpRate=0.4 give 0.5
		// × (2 + 0.5 × 0.6) = 1.15.
		heroCtrl.attachSingBar(heroCtrl, singRate*(heroCtrl.extendProperty[1] + singRate*(1 - hpRate)));
		heroCtrl.singCallback(heroCtrl);
		
		var attackScale = 1f;
		
		// Non-tank heroes whose curBattle[3] is below normalExpand get attackScale 0.2, which
		// makes the delay five times longer. Example: AttackSpeed 1.0 plus fixedAttackTime 0.2
		// gives 1.2 / 0.2 = 6 seconds. The floor of 0.05 keeps the delay from being zero or
		// negative.
		if (heroCtrl.spec.Job != Constant.JOB_TANK && heroCtrl.curBattle[3] < heroCtrl.normalExpand) {
			attackScale = 0.2f;
		}
		
		fsm.ctrl.setBaseAnimation("idle", 1f);
		delay = (heroCtrl.spec.AttackSpeed + heroCtrl.fixedAttackTime) / attackScale;
		
		delay = delay < 0.05f ? 0.05f : delay;
		
		timer = 0;
	}


	public override void run()
	{
		// In the PVP arena, if the other side's current target is a different hero (compared by
		// Id_I) and is in CHASE, this hero pushes CHASE. The timer check below still runs in the
		// same frame.
		if (battleCtrl.battleType == BattleType.BT_PVP_ARENA) {
			BattleHeroController targetHeroCtrl = null;
			if (heroCtrl.isEnemy) {
				targetHeroCtrl = battleCtrl.curTeamTarget as BattleHeroController;
			}
			else {
				targetHeroCtrl = battleCtrl.curEnemyTarget;
			}
			
			if (!heroCtrl.data.Id_I.Equals(targetHeroCtrl.data.Id_I) 
					&& targetHeroCtrl.getCurStateName().Equals("CHASE")) {
				fsm.ctrl.pushState("CHASE");
			}
		}
		timer += Time.deltaTime;
		if(timer > delay)
		{
			fsm.ctrl.pushState("ATTACK");
		}
	}
	
	public override void onExit()
	{
		heroCtrl.clearSingBar();
		if(fsm.ctrl.avatorCtrl != null)
		{
			fsm.ctrl.avatorCtrl.getComponent("A-MO-1").SetActive(false);
			fsm.ctrl.avatorCtrl.getComponent("A-MO").SetActive(true);
		}
	}
}

public class BattleHeroSkillState : HeroState
{
	private BattleController battleCtrl;
	private BattleHeroController heroCtrl;
	
	private RoleController allyTarget;
	private RoleController enemyTarget;
	
	private Dictionary<int, List<BattleHeroController>> allyTable;
	private List<BattleHeroController> allyHeroList;
	
	private ISkill skillSpec;
	private List<RoleController> targetList;
	private float skillHurtRate = 1;
	private int skillLv = 1;
	
	// 消耗的气泡数
	private int consumeBubbleNum = 1;
	
	public BattleHeroSkillState()
	{
		name = "SKILL";
	}
	
	/// <summary>
	/// Events have the form "main-sub" and are split at the first '-'. For example, "skill1-effect"
	/// gives main "skill1" and sub "effect". Events with no '-' are ignored.
	/// </summary>
	public override void handleAnimationEvent(string eve)
	{
		int splitPos = eve.IndexOf("-");
		if(splitPos < 0) return;
		
		var mainKey = eve.Substring(0, splitPos);
		var subKey = eve.Substring(splitPos+1);
		
		if(mainKey.StartsWith("skill"))
		{
			if(subKey.Equals("effect"))
			{
				startSkill();
			}
			else if(subKey.Equals("process"))
			{
				// onEndSkill runs here before the damage, and again in onExit.
				heroCtrl.onEndSkill();
				processSkill();
			}
			else if(subKey.Equals("continued"))
			{
				// 持续状态动作
				processBuff();
			}
			else if(subKey.Equals("over"))
			{
				fsm.ctrl.popState(name);
			}
		}
	}
	
	public override void onEnter()
	{
		// 初始化
		((Component)fsm.ctrl).gameObject.GetComponent<ActionProcessor>().reset();

		// 设置技能所用状态码
		if (param.ContainsKey("consumeSkillPoint")) {
			// Spending 2 or 3 bubbles takes the damage rate from constant-1 or constant-2. Any
			// other count leaves skillHurtRate as it was.
			int consumeNum = (int)param["consumeSkillPoint"];
			consumeBubbleNum = consumeNum;
			if (consumeNum == 2) {
				// 技能伤害变化
				var bubbleConst = FennoDexApplication.getSpecItem<IConstant>("constant-1");
				skillHurtRate = bubbleConst.Value;
			}
			else if (consumeNum == 3) {
				// 技能伤害变化
				var bubbleConst = FennoDexApplication.getSpecItem<IConstant>("constant-2");
				skillHurtRate = bubbleConst.Value;
			}
		}
		
		heroCtrl = fsm.ctrl as BattleHeroController;
		skillSpec = heroCtrl.ActiveSkillSpec;
		skillLv = heroCtrl.data.ActiveSkillLv;
		battleCtrl = heroCtrl.ctrlRoot as BattleController;
		
		heroCtrl.setBaseAnimation(skillSpec.Animation);
		heroCtrl.onStartSkill();
		heroCtrl.foreGround();
		
		allyTable = new Dictionary<int, List<BattleHeroController>>();
		allyHeroList = new List<BattleHeroController>();
		// Only these three job keys exist. Every living ally must have one of these jobs, because
		// adding under a missing key throws.
		allyTable.Add(Constant.JOB_TANK, new List<BattleHeroController>());
		allyTable.Add(Constant.JOB_ATTACK, new List<BattleHeroController>());
		allyTable.Add(Constant.JOB_MAGIC, new List<BattleHeroController>());
		
		if(heroCtrl.isEnemy)
		{
			allyTarget = battleCtrl.curEnemyTarget;
			enemyTarget = battleCtrl.curTeamTarget;
			
			foreach(BattleHeroController enemy in battleCtrl.enemyList)
			{
				// An ally counts only if curBattle[2] > 0 and its state is not DIE.
				if(enemy.curBattle[2] > 0 && !enemy.getCurStateName().Equals("DIE"))
				{
					allyTable[enemy.spec.Job].Add(enemy);
					allyHeroList.Add(enemy);
				}
			}
			
		}else
		{
			allyTarget = battleCtrl.curTeamTarget;
			enemyTarget = battleCtrl.curEnemyTarget;
			
			foreach(BattleHeroController team in battleCtrl.teamList)
			{
				if(team.curBattle[2] > 0 && !team.getCurStateName().Equals("DIE"))
				{
					allyTable[team.spec.Job].Add(team);
					allyHeroList.Add(team);
				}
			}
		}
		
		// Targets are resolved once, here. The effect, process and buff phases all reuse this
		// list.
		targetList = getTargets();
	}
	
	public override void run()
	{
	}
	
	public override void onExit()
	{
		battleCtrl.canPause = false;
		heroCtrl.onEndSkill();
	}
	
	private void startSkill()
	{
		// AnimEffect is indexed by the STF_ANIM_EFFECT constants, and the literal "null" marks an
		// empty slot.
		var effectArray = skillSpec.AnimEffect;
		var effect = effectArray[Constant.STF_ANIM_EFFECT_SELF_EFFECT];
		if(!effect.Equals("null"))
		{
			// 有自身的动作特效, 在" "嘴部挂载
			var attachJoint = effectArray[Constant.STF_ANIM_EFFECT_SELF_JOINT];
			var effObj = ResourceManager.Instance.loadFromBundle(effect, effect+".prefab");
			// When the prefab is missing, only the error is logged. The facing and target marking
			// below still run.
			if (effObj == null) {
				Logger.e("BattleHeroSkillState : Can not find this effect prefab which name is "
				         +effect+", and the skill id is " + skillSpec.Id);
			}
			else {
				var effectGo = GameObject.Instantiate(effObj) as GameObject;
				if(!attachJoint.Equals("null"))
				{
					effectGo.initGameObject
						(fsm.ctrl.avatorCtrl.getComponent(attachJoint).transform, effect);
				}
				var skillEffCtrl = effectGo.GetComponent<SkillEffectController>();
				if (skillSpec.Sound1 != string.Empty && skillSpec.Sound1 != "null") {
					fsm.ctrl.playSound(skillSpec.Sound1, false);
				}
				skillEffCtrl.play(fsm.ctrl.isRight);
			}
		}
		
		// 调整英雄朝向
		if (targetList.Count == 1) {
			var heroPos = fsm.ctrl.transform.position;
			var targetSkillPos = targetList[0].transform.position;
			float radius = fsm.ctrl.GetComponent<BoxCollider>().bounds.size.x;
			if (Mathf.Abs(heroPos.x - targetSkillPos.x) >= radius) {
				if(heroPos.x < targetSkillPos.x)
				{
					fsm.ctrl.turnRight();
				}
				else if(heroPos.x > targetSkillPos.x)
				{
					fsm.ctrl.turnLeft();
				}
			}
		}
		
		// 开始受到其他修正
		foreach(RoleController target in targetList)
		{
			target.isSkills = true;
		}
	}
	
	private void processSkill()
	{
		string[] hurtArray = skillSpec.AnimEffect;
		string effectPrefab = hurtArray[Constant.STF_ANIM_EFFECT_TARGET_EFFECT];
		string targetMounjtPoint = hurtArray[Constant.STF_ANIM_EFFECT_TARGET_JOINT];
		
		// Every target in the list takes damage through beHit, including dead ones. The hit effect
		// and Sound2 apply only to targets still alive, and Sound2 plays once per such target.
		foreach(RoleController target in targetList)
		{
			float hurt = heroCtrl.skillHurtFormula(skillSpec, target, skillHurtRate);
			target.beHit(fsm.ctrl, hurt, false, AttackType.SKILL_ATTACK);

			// 被击中需有hp才会有特效, 但buff效果由外部传入
			if (!effectPrefab.Equals("null") && target.curBattle[2] > 0
				&& !target.getCurStateName().Equals("DIE")) {

				var tgtHitPrefabGO = ResourceManager.Instance.loadFromBundle(effectPrefab, effectPrefab+".prefab");

				if (tgtHitPrefabGO == null) {
					Logger.e("BattleHeroSkillState : Can not find this effect prefab which name is "
					         +effectPrefab+", and the skill id is " + skillSpec.Id);
				}
				else {
					GameObject effectGO = GameObject.Instantiate(tgtHitPrefabGO) as GameObject;

					if (!targetMounjtPoint.Equals("null")) {
						effectGO.initGameObject(target.avatorCtrl.getComponent(targetMounjtPoint).transform, effectPrefab);
					}

					var targetEffectCtrl = effectGO.GetComponent<SkillEffectController>();

					if (skillSpec.Sound2 != string.Empty && skillSpec.Sound2 != "null") {
						fsm.ctrl.playSound(skillSpec.Sound2, false);
					}
					targetEffectCtrl.play(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Only living targets get buffs. Every BuffList id other than "null" is attached with the
	/// skill level and bubble count; ids with no spec are logged and skipped.
	/// </summary>
	private void processBuff()
	{
		string[] buffArray = skillSpec.BuffList;
		foreach(RoleController target in targetList)
		{
			if(target.curBattle[2] > 0 && !target.getCurStateName().Equals("DIE"))
			{
				for(int i = 0; i < buffArray.Length; i++)
				{
					string buffId = buffArray[i];
					if(!buffId.Equals("null"))
					{
						IBuff buffSpec = FennoDexApplication.getSpecItem<IBuff>(buffId);
						if (buffSpec == null) {
							Logger.e("BattleHeroSkillState : Can not find this buff which id is "
							         +buffId+", and the skill id is " + skillSpec.Id);
						}
						else {
							target.attachBuff(buffSpec, skillLv, fsm.ctrl, true, consumeBubbleNum);
						}
					}
				}
			}
		}
	}
	
	private List<RoleController> getTargets()
	{
		int target = skillSpec.Target;
		var list = new List<RoleController>();
		
		switch(target)
		{
		case Constant.STF_TARGET_SELF:
			list.Add(fsm.ctrl);
			break;
		case Constant.STF_TARGET_ENEMY:
			list.Add(enemyTarget);
			break;
		case Constant.STF_TARGET_TEAM:
			list.Add(allyTarget);
			break;
		case Constant.STF_TARGET_TEAM_TANK:
			foreach(var hero in allyTable[Constant.JOB_TANK])
			{
				list.Add(hero);
			}
			break;
		case Constant.STF_TARGET_TEAM_ATTACK:
			foreach(var hero in allyTable[Constant.JOB_ATTACK])
			{
				list.Add(hero);
			}
			break;
		case Constant.STF_TARGET_TEAM_MAGIC:
			foreach(var hero in allyTable[Constant.JOB_MAGIC])
			{
				list.Add(hero);
			}
			break;
		case Constant.STF_TARGET_TEAM_ALL:
			foreach(var hero in allyHeroList)
			{
				list.Add(hero);
			}
			break;
		case Constant.STF_TARGET_TEAM_RANDOM:
			// The upper bound is exclusive, so the index runs from 0 to Count−1. This needs at
			// least one living ally, or indexing the empty list throws.
			list.Add(allyHeroList[Random.Range(0, allyHeroList.Count)]);
			break;
		case Constant.STF_TARGET_TEAM_LESSHP:
			// Sorting reorders the allyHeroList field itself. Index 0 then holds the hero with the
			// lowest ratio from heroComparer.
			allyHeroList.Sort(heroComparer);
			list.Add(allyHeroList[0]);
			break;
		default:
			// An unsupported target type leaves the list empty, so the later phases affect no one.
			Logger.e("This skill's target is not support. which id is " + skillSpec.Id);
			break;
		}
		
		foreach(RoleController targetCtrl in list)
		{
			targetCtrl.foreGround();
		}
		
		return list;
	}
	
	/// <summary>
	/// Orders heroes by getBattleProperty(3) / battleProperty[2], smallest first. Example: 30/100 =
	/// 0.3 against 50/100 = 0.5 returns −1, so the left hero sorts first.
	/// </summary>
	private int heroComparer(HeroController left, HeroController right)
	{
		if (left.getBattleProperty(3) / left.battleProperty[2]
			== right.getBattleProperty(3) / right.battleProperty[2]) {

			return 0;
		}else if(left.getBattleProperty(3) / left.battleProperty[2]
			> right.getBattleProperty(3) / right.battleProperty[2])
		{
			return 1;
		}
		
		return -1;
	}
}

public class BattleHeroVictoryState : HeroState
{
	public BattleHeroVictoryState() : base()
	{
		name = "Victory";
	}

	private float timer = 0;
	private int randomNum;


	public override void onEnter()
	{
		// Picks 0 or 1, which chooses the starting animation. run mirrors the same pair with the
		// names swapped.
		randomNum = Random.Range(0, 2);
		
		if(randomNum == 0){
			fsm.ctrl.setBaseAnimation("shengli", 1f);
		}else if(randomNum == 1){
			fsm.ctrl.setBaseAnimation("huanhu", 1f);
		}
	}
	
	public override void run()
	{
		if(randomNum == 0){
			// The timer is set back to 0 each time it passes 1.5 seconds.
			timer += Time.deltaTime;
			if(timer > 1.5f){
				fsm.ctrl.setBaseAnimation("huanhu", 1f);
				timer = 0;
			}
			if(timer == 0){
				fsm.ctrl.setBaseAnimation("shengli", 1f);
			}
		}else if(randomNum == 1){
			timer += Time.deltaTime;
			if(timer > 1.5f){
				fsm.ctrl.setBaseAnimation("shengli", 1f);
				timer = 0;
			}
			if(timer == 0){
				fsm.ctrl.setBaseAnimation("huanhu", 1f);
			}
		}
	}
	
	public override void onExit()
	{

	}
}
