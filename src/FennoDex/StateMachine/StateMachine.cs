/*
 * Stack-based state machine in which the top State is the current one and run ticks only that
 * state. popState removes the top only when its name matches, calls its onExit, then calls onEnter
 * again on the state now exposed. clearState exits all states top-down, and clearStateFrom pops
 * down to and including a named state.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FennoDex.StateMachine
{
	public class FSM
	{
		
		protected Stack stateStack = new Stack ();

		public FSM ()
		{
		}

		/// <summary>
		/// With runEnter false the state is pushed silently. Pushing never calls onExit on the
		/// previous top.
		/// </summary>
		public virtual void pushState (State s, bool runEnter)
		{
			if (runEnter) {
				s.onEnter ();
			} 
			stateStack.Push (s);
		}

		public virtual void run ()
		{
			if (stateStack.Count != 0) {
				State s = stateStack.Peek () as State;
				s.run ();
			}
		}

		public virtual void popState (String name)
		{
			if (stateStack.Count != 0) {
				State s = stateStack.Peek () as State;
				// A name that is not on top leaves the stack unchanged, even if that state is
				// lower down.
				if (s.name.Equals (name)) {
					stateStack.Pop ();
					// Popping re-runs onEnter on the revealed state, so a state's onEnter can run
					// each time it becomes top again.
					s.onExit ();
					if (stateStack.Count != 0) {
						(stateStack.Peek () as State).onEnter ();
					}
				}
			}											
		}

		public virtual State getCurState ()
		{
			if (stateStack.Count != 0) {
				return stateStack.Peek () as State;
			}
			return null;
		}

		public virtual void clearState ()
		{
			// Stack enumeration runs from top to bottom, so states exit in reverse push order.
			foreach (State s in stateStack) {
				s.onExit ();
			}
			stateStack.Clear ();
		}
		
		public bool findState (String stateName)
		{
			foreach (State s in stateStack) {
				if (s.name.Equals (stateName)) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Example: with A, B, C pushed (C on top), clearStateFrom("B") exits C then B and leaves
		/// A, without calling A's onEnter. An unknown name changes nothing.
		/// </summary>
		public void clearStateFrom (String stateName)
		{
			if (findState (stateName)) {
				State s = null;
				while (stateStack.Count != 0) {
					s = stateStack.Pop () as State;
					s.onExit ();
					if (s.name.Equals (stateName)) {
						break;
					}
				}
			}
		}
	}

	public class State
	{
		public String name;
		/// <summary>
		/// Per-state parameters; createParam builds a separate, unattached dictionary of the same
		/// type.
		/// </summary>
		public Dictionary<String, Object> param = new Dictionary<String, Object> ();
		
		public static Dictionary<String, Object> createParam ()
		{
			return new Dictionary<String, Object> ();
		}

		public State ()
		{
		}
		
		public virtual void onEnter ()
		{
		}

		public virtual void run ()
		{
		}

		public virtual void onExit ()
		{
		}
	}


}
