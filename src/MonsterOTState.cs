/*
 * Two short monster states. MonsterOTAnimatorState, named SKILL1, plays skill1 and pops itself on
 * any animation event containing "over". MonsterOTState turns the monster toward its current
 * target and plays idle. It pops itself once more than 1.5 seconds of frame time have passed in
 * run.
 */
using UnityEngine;
using FennoDex.Action;
using FennoDex.StateMachine;
using FennoDex.Util;
using com.model.bean.game.spec;
using FennoDex.Application;

public class MonsterOTAnimatorState : MonsterState
{
	public MonsterOTAnimatorState()
    {
        name = "SKILL1";
    }
	public override void onEnter ()
    {
		fsm.ctrl.setBaseAnimation("skill1",1f);
    }
	public override void run ()
	{
	}
	public override void onExit ()
	{
	}
	public override void handleAnimationEvent(string eve)
    {
        // Substring match, so "skill1-over" and any other event containing "over" both end the
        // state.
        if (eve.Contains("over"))
        {
			fsm.ctrl.popState(name);
        }
    }
}

public class MonsterOTState : MonsterState
{
	/// <summary>
	/// time and update are never reset, so an instance pops itself at most once.
	/// </summary>
	float time = 0;
	bool update = false;
    public MonsterOTState()
    {
        name = "OT";
    }

    public override void onEnter()
    {
        fsm.ctrl.GetComponent<ActionProcessor>().reset();
        //调换方向
        if (fsm.ctrl.transform.position.x > fsm.ctrl.curTargetCtrl.transform.position.x)
        {
            // The target is to the left when the monster's x is greater; equal x turns right.
            fsm.ctrl.turnLeft();
        }
        else
        {
            fsm.ctrl.turnRight();
        }
        fsm.ctrl.setBaseAnimation("idle",1f);

    }

    public override void run()
    {
		if(update)
			return;
		time+=Time.deltaTime;
		if(time>1.5f)
		{
			fsm.ctrl.popState(name);
			update = true;
		}

    }

    public override void onExit()
    {
    }
}
