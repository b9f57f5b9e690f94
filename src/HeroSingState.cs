/*
 * A hero state named SING. On entry it faces the current target, resets the action processor and
 * plays one of two chant animations. It shows the A-MO-1 avatar part in place of A-MO and fires a
 * Game.SingTiming event, whose delay sets how long the chant lasts. onExit clears a battle hero's
 * sing bar and swaps the avatar parts back, so entry and exit must stay paired.
 */
using UnityEngine;
using FennoDex.StateMachine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.Cache;
using FennoDex.Util;
using FennoDex.Log;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class HeroSingState : HeroState
{
	/// <summary>
	/// Chant animation names. onEnter picks one with an integer Random.Range(0, 2), which gives 0
	/// or 1, so the array needs at least two entries.
	/// </summary>
	public static string[] singAnim;
	private float animRate = 0.5f;
	/// <summary>
	/// Delay multiplier for Job 2 heroes; msratefix is used for every other job.
	/// </summary>
	public float ratefix = 2f;
	public float msratefix = 2.5f;
	public HeroSingState()
	{
		this.name = "SING";
	}
	
	static HeroSingState ()
	{
		singAnim = new string[2] { "yinchang", "yinchang2" };
	}

	public override void onEnter ()
	{

		Vector3 pos = fsm.ctrl.transform.position;
		Vector3 targetPos = fsm.ctrl.curTargetCtrl.transform.position;
		if(pos.x < targetPos.x) {
			fsm.ctrl.turnRight();
		}
		else if(pos.x > targetPos.x) {
			fsm.ctrl.turnLeft();
		}
		
		int index = UnityEngine.Random.Range(0, 2);
		fsm.ctrl.gameObject.GetComponent<ActionProcessor>().reset();
		// A fixedExtend[1] of zero or less leaves the speed unchanged. A positive value multiplies
		// the animation rate, e.g. 0.5 * 1.2 = 0.6.
		if(fsm.ctrl.fixedExtend[1] <= 0f)
			fsm.ctrl.setBaseAnimation(singAnim[index], this.animRate);
		else
			fsm.ctrl.setBaseAnimation(singAnim[index], this.animRate * fsm.ctrl.fixedExtend[1]);
		if (fsm.ctrl.avatorCtrl != null) {
			fsm.ctrl.avatorCtrl.getComponent("A-MO-1").SetActive(true);
			fsm.ctrl.avatorCtrl.getComponent("A-MO").SetActive(false);
		}

		//计算吟唱时间
		float hp_per = fsm.ctrl.curBattle[3]/fsm.ctrl.battleProperty[3]; 
		// hp_per is current over maximum of slot 3, so lower health lengthens the chant. Example
		// for Job 2 with no speed change, extendProperty[1] 1 and hp_per 0.5: 0.5 * (1 + 0.5 *
		// 0.5) * 2 = 1.25.
		GameEvent gameEvent = LuaUtil.createGameEvent("Game.SingTiming");
		// A positive fixedExtend[1] divides the delay, so a faster chant animation also ends
		// sooner.
		if(fsm.ctrl.spec.Job == 2 && fsm.ctrl.fixedExtend[1] <= 0f)
			gameEvent.Param.Add("delay", this.animRate * (fsm.ctrl.extendProperty[1] + this.animRate*(1-hp_per))*(ratefix));
		else if(fsm.ctrl.spec.Job == 2)
			gameEvent.Param.Add("delay", this.animRate * (fsm.ctrl.extendProperty[1] + this.animRate*(1-hp_per))/fsm.ctrl.fixedExtend[1]*(ratefix));
		else if(fsm.ctrl.fixedExtend[1] <= 0f)
			gameEvent.Param.Add("delay", this.animRate * (fsm.ctrl.extendProperty[1] + this.animRate*(1-hp_per))*(msratefix));
		else
			gameEvent.Param.Add("delay", this.animRate * (fsm.ctrl.extendProperty[1] + this.animRate*(1-hp_per))/fsm.ctrl.fixedExtend[1]*(msratefix));
		EventManager.Instance.pushEventAndExcute(gameEvent, fsm.ctrl.gameObject);
	}

	public override void run ()
	{
		
	}
	
	public override void onExit ()
	{
		// Only a BattleHeroController has a sing bar to clear.
		if (fsm.ctrl is BattleHeroController) {
			BattleHeroController ctrl = (fsm.ctrl as BattleHeroController);
			ctrl.clearSingBar();
		}
		if (fsm.ctrl.avatorCtrl != null) {
			fsm.ctrl.avatorCtrl.getComponent("A-MO-1").SetActive(false);
			fsm.ctrl.avatorCtrl.getComponent("A-MO").SetActive(true);
		}
	}
}
