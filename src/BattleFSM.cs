using FennoDex.StateMachine;

/// <summary>
/// State machine of a PVE battle: the boss's path along the road points (Battle_Normal) and its
/// turns to another hero (OT).
/// </summary>
public class BattleFSM : FSM
{
	public BattlePVEController battleCtrl { get; private set; }

	public BattleFSM(BattlePVEController ctrl)
		: base()
	{
		battleCtrl = ctrl;
	}

	public override void pushState(State state, bool runEnter)
	{
		(state as BattleState).battleFsm = this;
		base.pushState(state, runEnter);
	}

	public void pushState(State state)
	{
		pushState(state, true);
	}
}
