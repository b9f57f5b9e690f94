/*
 * Stun state: entering it resets the monster's actions and plays idle; it does nothing per frame
 * or on exit.
 */
using UnityEngine;
using FennoDex.Action;

public class MonsterDizzinessState : MonsterState {

	public MonsterDizzinessState()
    {
        name = "DIZZINESS";
    }

    public override void onEnter()
    {
        fsm.ctrl.GetComponent<ActionProcessor>().reset();
		fsm.ctrl.setBaseAnimation("idle",1f);
    }

    public override void run()
    {
    }

    public override void onExit()
    {
    }
}
