using FennoDex.StateMachine;

/// <summary>
/// State machine of a battle role (HeroFSM, MonsterFSM).
/// </summary>
public class BattleRoleFSM : FSM
{
	public BattleRoleFSM()
		: base()
	{
	}
}
