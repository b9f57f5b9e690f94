using FennoDex.StateMachine;

/// <summary>
/// Move camera FSM.
/// </summary>
public class MoveCameraFSM : FennoDex.StateMachine.FSM {
	/// <summary>
	/// Gets or sets the ctrl.
	/// </summary>
	/// <value>The ctrl.</value>
	public HomeCameraController ctrl {
		get;
		set;
	}
	
	/// <summary>
	/// Clears the state.
	/// </summary>
	public override void clearState() {
		// The camera controller is reset before the base class clears its states.
		ctrl.reset();
		base.clearState();
	}
	
	public override void pushState(FennoDex.StateMachine.State state, bool runEnter) {
		State cur = getCurState();
		// Every pushed state must be a CameraState. Anything else fails on the fsm assignment.
		CameraState cameraState = state as CameraState;
		// This links the state back to this FSM before it can run, so a state can pop itself
		// through fsm.
		cameraState.fsm = this;
		base.pushState(state, runEnter);
	}
}
