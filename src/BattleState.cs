using FennoDex.StateMachine;

/// <summary>
/// A state of the battle itself; battleFsm is set when it is pushed.
/// </summary>
public class BattleState : State
{
	public BattleFSM battleFsm { get; set; }
}
