/*
 * Base for monster states: adds the owning MonsterFSM, set by MonsterFSM.pushState, and an
 * animation-event hook that ignores events by default.
 */
using UnityEngine;

public class MonsterState : FennoDex.StateMachine.State
{
    public MonsterState()
    {
    }

    public MonsterFSM fsm { get; set; }

	
	public virtual void handleAnimationEvent(string eve)
    {
        // do nothing
    }
}
