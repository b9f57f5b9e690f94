/*
 * Base hero state that adds the owning HeroFSM and an empty animation-event hook for subclasses to
 * override.
 */
using FennoDex.Application;
using FennoDex.Cache;
using FennoDex.Log;
using FennoDex.Resource;
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.StateMachine;


public class HeroState : State
{
	public HeroFSM fsm { get; set; }

	public virtual void handleAnimationEvent(string eve) {
		
	}
}
