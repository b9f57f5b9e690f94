/*
 * Monster state machine that ties each pushed state to itself. Once the current state is DIE,
 * pushState ignores every further push. Otherwise it calls clearStateFrom with the new state's
 * name before pushing. clearState resets the controller's actions first.
 */
using UnityEngine;
using FennoDex.Action;

public class MonsterFSM : BattleRoleFSM {

	public MonsterController ctrl {get; set;}
	
	public MonsterFSM() : base()
    {
    }

    public override void clearState()
    {
		if(ctrl!=null){
        	ctrl.GetComponent<ActionProcessor>().reset();
		}
        base.clearState();
    }

    public override void pushState(FennoDex.StateMachine.State state, bool runEnter)
    {

        FennoDex.StateMachine.State s = this.getCurState();
        if (s!=null && s.name.Equals("DIE"))
        {
            return;
        }
        this.clearStateFrom(state.name);

        // Every pushed state must be a MonsterState; the cast result is used without a null check.
        MonsterState nstate = state as MonsterState;
        nstate.fsm = this;
        base.pushState(state, runEnter);
    }
}
