/*
 * Hero state machine that holds the hero controller and resets its ActionProcessor before clearing
 * states. When a state object is pushed, it refuses the push while the current state is DIE;
 * otherwise it calls clearStateFrom with that state's name and binds the state to this machine.
 */
using FennoDex.StateMachine;
using FennoDex.Action;

using UnityEngine;

public class HeroFSM : BattleRoleFSM
{
	public HeroFSM()
		: base()
	{
	}
	
	public HeroController ctrl
	{
		get;
		set;
	}
	
	public override void clearState()
	{
		if(ctrl != null)
		{
			ctrl.gameObject.GetComponent<ActionProcessor>().reset();
		}
		
		base.clearState();
	}
	
	public override void pushState(State state, bool runEnter)
	{
		State curState = getCurState();
		if (curState != null && curState.name.Equals("DIE")) {
			return;
		}
		
		clearStateFrom(state.name);
		
		
		var newState = state as HeroState;
		newState.fsm = this;
		
		base.pushState(state, runEnter);
	}
}
