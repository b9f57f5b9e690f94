/*
 * A hero attack state for the home scene, driven by animation events named action-sub_action.
 * onEnter faces the target given in param, then by job either idles with a Game.IdleTiming event
 * or chants with a Game.SingTiming event. handleAnimationEvent plays emit effects and applies
 * damage on attack-continued. It launches a skill ball on attack2-process. On over it either idles
 * again or replaces itself with a HeroNormalState. The homeHeroCtrl and dunSpec fields carry
 * values between onEnter and the event callbacks.
 */
using System;
using System.Collections.Generic;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Cache;
using FennoDex.Log;
using FennoDex.Resource;
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.StateMachine;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.game;


public class HomeHeroAttackState : HeroState
{
	/// <summary>
	/// Set in onEnter and read by the damage formula on attack-continued before it is reassigned
	/// there.
	/// </summary>
	HomeHeroController homeHeroCtrl;

	/// <summary>
	/// Filled when the hero's DungeonId matches a dungeon; as a field it keeps its earlier value on
	/// events where no dungeon matches.
	/// </summary>
	IDungeon dunSpec;

	/// <summary>
	/// Timing factor: at 1 the idle plays at speed 1 and the idle delay is 1 second.
	/// </summary>
	private float rate = 1f;
	public HomeHeroAttackState ()
	{
		this.name = "ATTACK";
	}

	public override void handleAnimationEvent (string eve)
	{
		//attack-effect
		//attack-continued
		int divideIndex = eve.IndexOf("-");
		// Text before the first hyphen is the action and text after it is sub_action, so
		// attack-effect gives attack and effect. An event with no hyphen makes IndexOf return -1
		// and Substring throw.
		string action = eve.Substring(0,divideIndex);
		string sub_action = eve.Substring(divideIndex +1 );
		string sceneType = FennoDexApplication.Instance.Variables["current_scene"] as string;
		// isFriendHome chooses which dungeon list is searched. A current_scene of Home keeps the
		// hero idling when an attack ends.
		bool is_friend_home = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];

		if (action.Equals("attack")) {
			if (sub_action.Equals("effect")) {
				// The physical emit effect is attached at the anchor mapped for its name, and it
				// plays toward the side the hero faces.
				string effect_name = "emit-phy";
				Transform parentTrans = fsm.ctrl.avatorCtrl.getComponent(RoleController.AttackAnchorTable[effect_name]).transform;
				GameObject effectObj = fsm.ctrl.avatorCtrl.loadCacheEffect(effect_name);
				LuaUtil.initGameObject(effectObj,parentTrans,effect_name);
				SkillEffectController skillEffCtrl = effectObj.GetComponent<SkillEffectController>();
				skillEffCtrl.play(fsm.ctrl.isRight);
				skillEffCtrl.cacheCtrl = fsm.ctrl.avatorCtrl;
				fsm.ctrl.playSound("phy-hit",false);
			}

			if (sub_action.Equals("continued")) {
				bool isCritical = false;
				float hurtVal = 0f;

				HomeController parentCtrl = (fsm.ctrl.ctrlRoot as HomeController);
				
				List<DEquip> equipList = fsm.ctrl.data.Equip;
				int dungeonQhLevel = fsm.ctrl.data.QhLevel;

				string giftDungeonSpc = fsm.ctrl.spec.Gift;
				string heroDungeonSpc = fsm.ctrl.data.DungeonId;
		
				float dunAttr = 0f;
				int fixedJob = 5;
				float matchEleDungeonPropVal = 0f;
				// On a match the spec is cached, and heroDungeonSpc becomes the dungeon's RefId,
				// so the gift comparison below compares spec ids.
				if (fsm.ctrl.data.DungeonId != null && !fsm.ctrl.data.DungeonId.Equals(string.Empty)) {
					List<DDungeon> dungeonList = HomeController.getDungeonList(is_friend_home);

					foreach (DDungeon dunData in dungeonList){
						if(dunData.Id_I.Equals(fsm.ctrl.data.DungeonId)){
							dunSpec = FennoDexApplication.getSpecItem<IDungeon>(dunData.RefId);
							heroDungeonSpc = dunData.RefId;
							break;
						}
					}
				}
				// With no dungeon spec only element 1 is summed before the break. With a spec, all
				// five are summed, and the matched bonus comes from element Attribute - 1; an
				// Attribute of 1 gives index 0 and no bonus.
				for(int i=1;i<=5;i++){
					dunAttr += fsm.ctrl.getElementProperty(i);
					if(dunSpec == null){
						break;
					}
					int index = dunSpec.Attribute - 1;
					if(i == index){
						matchEleDungeonPropVal = fsm.ctrl.getElementProperty(i);
					}
				}
				int giftAttr = fsm.ctrl.giftDungeon.Attribute;//基因相生
				float giftDunAttr = fsm.ctrl.getElementProperty(giftAttr);
				// A gift that matches the hero's dungeon spec multiplies the base by 4. Example:
				// Quality 3, Star 2, Level 16, two equips, element sum 3 plus match 1 gives (10 +
				// 2 + 2) * 1.4 * 1.4 = 27.44. The ceiling is 28, times 4 gives 112, and then
				// extend property 3 is added.
				if (giftDungeonSpc.Equals(heroDungeonSpc)) {
					DungeonController dungeonCtrl =  fsm.ctrl.transform.parent.parent.gameObject.GetComponent<DungeonController>();
					hurtVal = 4 * Mathf.CeilToInt((((float)fixedJob * (float)(homeHeroCtrl.spec.Quality-1) + (float)fsm.ctrl.data.Star + Mathf.Sqrt(fsm.ctrl.data.Level) * 0.5f) * (1 + equipList.Count * 0.2f) * (1 + (dunAttr+matchEleDungeonPropVal) * 0.1f)));
					hurtVal = hurtVal + fsm.ctrl.getExtendProperty(3);
				}
				else {
					hurtVal = Mathf.CeilToInt((((float)fixedJob * (float)(homeHeroCtrl.spec.Quality-1) + (float)fsm.ctrl.data.Star + Mathf.Sqrt(fsm.ctrl.data.Level) * 0.5f) * (1 + equipList.Count * 0.2f) * (1 + (dunAttr+matchEleDungeonPropVal) * 0.1f)));
					hurtVal = hurtVal + fsm.ctrl.getExtendProperty(3);
				}

				// Clamping keeps the value passed to beHit at zero or below.
				if (hurtVal < 0f)
					hurtVal = 0f;

				//被击播放特效
				RoleController targetCtrl = fsm.ctrl.curTargetCtrl;
				// The hit effect comes from the attacker's cache but is attached at the target's
				// beat-phy anchor, and only when the target has an avatar.
				if (targetCtrl.avatorCtrl != null) {
					GameObject effectObj = fsm.ctrl.avatorCtrl.loadCacheEffect("beat-phy");
					Transform hitAnchor = targetCtrl.avatorCtrl.getComponent(RoleController.AttackAnchorTable["beat-phy"]).transform;
					LuaUtil.initGameObject(effectObj,hitAnchor,"beat-phy");
					SkillEffectController skillEffCtrl = effectObj.GetComponent<SkillEffectController>();
					skillEffCtrl.cacheCtrl = fsm.ctrl.avatorCtrl;
					skillEffCtrl.play(false);
				}

				// A dungeon buff or assist doubles the damage and marks it critical. hurtVal is
				// applied to the target as a negative HP change.
				homeHeroCtrl = fsm.ctrl as HomeHeroController;

				if(homeHeroCtrl.isInDungeonBuff || homeHeroCtrl.isAssist){
					isCritical = true;
					hurtVal = 2 * hurtVal;
				}
				targetCtrl.beHit(fsm.ctrl, -hurtVal, isCritical, AttackType.NORMAL_ATTACK);

      			fsm.ctrl.playSound("phy-beat",false);
			}

			if(sub_action.Equals("over")) {
				// && binds before ||, so in the Home scene the hero always returns to idle.
				// Elsewhere both sides need slot 2 above zero, or control passes to
				// HeroNormalState.
				if (fsm.ctrl.curBattle[2] > 0f && fsm.ctrl.curTargetCtrl.curBattle[2] > 0f ||
				    sceneType.Equals("Home")) {
					fsm.ctrl.setBaseAnimation("idle",1f * rate);
					GameEvent gameEvent = LuaUtil.createGameEvent("Game.IdleTiming");
					gameEvent.Param.Add("delay",1f / rate);
					EventManager.Instance.pushEventAndExcute(gameEvent,fsm.ctrl.gameObject);
				}
				else {
					HeroNormalState heroNormalState = new HeroNormalState();
					fsm.pushState(heroNormalState, true);
				}
			}
		}
		else if (action.Equals("attack2")) {
			if (sub_action.Equals("effect")) {
				// attack2 names its effects from giftType; a gift type x gives emit-x, ball-x and
				// the sound x-hit.
				string effectName = "emit-" + fsm.ctrl.giftType.ToString();
				Transform parentTrans = fsm.ctrl.avatorCtrl.getComponent(RoleController.AttackAnchorTable[effectName]).transform;
				GameObject effectObj = fsm.ctrl.avatorCtrl.loadCacheEffect(effectName);
				LuaUtil.initGameObject(effectObj,parentTrans,effectName);
				SkillEffectController effectCtrl = effectObj.GetComponent<SkillEffectController>();
				effectCtrl.cacheCtrl = fsm.ctrl.avatorCtrl;
				effectCtrl.play(fsm.ctrl.isRight);
				fsm.ctrl.playSound(fsm.ctrl.giftType + "-hit", false);
			}

			// The ball is parented to the cache anchor, placed at the attacker's ae-4 point and
			// sent in a line toward the target's ae-2 point. This branch applies no damage itself.
			if (sub_action.Equals("process")) {
				RoleController targetCtrl = fsm.ctrl.curTargetCtrl;
				if (targetCtrl.avatorCtrl != null) {
					Transform parentTrans = fsm.ctrl.avatorCtrl.getComponent("ae-4").transform;
					GameObject ballObj = fsm.ctrl.avatorCtrl.loadCacheEffect("ball-" + fsm.ctrl.giftType);
					LuaUtil.initGameObject(ballObj,CacheManager.CacheAnchor,"ball-" + fsm.ctrl.giftType);
					ballObj.transform.position = parentTrans.position;
					SkillBallController ballCtrl = ballObj.GetComponent<SkillBallController>();
					ballCtrl.targetCtrl = targetCtrl;
					ballCtrl.origCtrl = fsm.ctrl;
					ballCtrl.initLinearWithObject(targetCtrl.avatorCtrl.getComponent("ae-2"));
					ballCtrl.cacheCtrl = fsm.ctrl.avatorCtrl;
					ballCtrl.play(false);
				}
			}

			// Same ending as the attack branch.
			if(sub_action.Equals("over")) {
				if (fsm.ctrl.curBattle[2] > 0f && fsm.ctrl.curTargetCtrl.curBattle[2] > 0f ||
				    sceneType.Equals("Home")) {
					fsm.ctrl.setBaseAnimation("idle",1f * rate);
					GameEvent gameEvent = LuaUtil.createGameEvent("Game.IdleTiming");
					gameEvent.Param.Add("delay",1f / rate);
					EventManager.Instance.pushEventAndExcute(gameEvent,fsm.ctrl.gameObject);
				}
				else {
					HeroNormalState heroNormalState = new HeroNormalState();
					fsm.pushState(heroNormalState, true);
				}
			}
		}
	}
	
	public override void onEnter ()
	{
		fsm.ctrl.gameObject.GetComponent<ActionProcessor>().reset();
		homeHeroCtrl = fsm.ctrl as HomeHeroController;
		
		// param must hold attack_position and target. The position is converted into the parent's
		// local space so it can be compared with localPosition for facing.
		Vector3 attackPos = (Vector3)param["attack_position"];
		fsm.ctrl.curTargetCtrl = param["target"] as RoleController;
		
		attackPos = fsm.ctrl.transform.parent.InverseTransformPoint(attackPos);
		
		Vector3 curPos = fsm.ctrl.transform.localPosition;

		if(curPos.x < attackPos.x) {
			fsm.ctrl.turnRight();
		}
		else if(curPos.x > attackPos.x) {
			fsm.ctrl.turnLeft();
		}

		DungeonController dungeonCtrl = fsm.ctrl.transform.parent.parent.gameObject.GetComponent<DungeonController>();
		// Job 1 only idles. For other jobs, a controller name parsing to 2 or less fires the sing
		// timing without a chant animation. Any other name also plays yinchang and shows A-MO-1.
		// int.Parse throws when the name is not a number.
		if (fsm.ctrl.spec.Job == 1) {
			fsm.ctrl.setBaseAnimation("idle",1f * rate);
			GameEvent gameEvent = LuaUtil.createGameEvent("Game.IdleTiming");
			gameEvent.Param.Add("delay",1f/rate);
			EventManager.Instance.pushEventAndExcute(gameEvent,fsm.ctrl.gameObject);
		}
		else if (int.Parse(fsm.ctrl.name) <= 2){
			GameEvent gameEvent = LuaUtil.createGameEvent("Game.SingTiming");
			// The delay is 1.5 seconds at rate 1, added as a double.
			gameEvent.Param.Add("delay",1.5/rate);
			EventManager.Instance.pushEventAndExcute(gameEvent,fsm.ctrl.gameObject);
		}
		else {
			fsm.ctrl.setBaseAnimation("yinchang",1f* rate);
			if (fsm.ctrl.avatorCtrl != null) {
				fsm.ctrl.avatorCtrl.getComponent("A-MO-1").SetActive(true);
				fsm.ctrl.avatorCtrl.getComponent("A-MO").SetActive(false);
			}
			GameEvent gameEvent = LuaUtil.createGameEvent("Game.SingTiming");
			gameEvent.Param.Add("delay",1.5/rate);
			EventManager.Instance.pushEventAndExcute(gameEvent,fsm.ctrl.gameObject);
		}
	}

	public override void run ()
	{

	}
	
	public override void onExit ()
	{
		// Hides the chant part that the third branch of onEnter shows.
		if (fsm.ctrl.avatorCtrl != null) {
			fsm.ctrl.avatorCtrl.getComponent("A-MO-1").SetActive(false);
		}
	}
}
