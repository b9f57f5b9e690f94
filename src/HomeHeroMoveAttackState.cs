/*
 * Pushes a HomeHeroAttackState carrying attack_position and target, then a HeroRunState toward
 * position. param must hold all three keys, and the order of the two pushes decides which state
 * ends up above the other.
 */
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.StateMachine;
using FennoDex.Util;
using UnityEngine;


public class HomeHeroMoveAttackState : HeroState
{
	public HomeHeroMoveAttackState ()
	{
		this.name = "MOVE_ATTACK";
	}

	public override void onEnter ()
	{
		HomeHeroAttackState attackState = new HomeHeroAttackState();
		attackState.param.Add("attack_position",param["attack_position"]);
		attackState.param.Add("target",param["target"]);
		fsm.pushState(attackState,false);
		
		HeroRunState runState = new HeroRunState();
		runState.param.Add("position",param["position"]);
		fsm.pushState(runState, true);
	}

	public override void run ()
	{
		
	}
	
	public override void onExit ()
	{
	}
}
