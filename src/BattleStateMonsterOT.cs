/// <summary>
/// The boss turns to the hero that BattlePVEController.enterOTState gave it (monster state OT); the
/// battle leaves this state when the boss attacks or casts.
/// </summary>
public class BattleStateMonsterOT : BattleState
{
	public BattleStateMonsterOT()
	{
		name = "OT";
	}

	public override void onEnter()
	{
		battleFsm.battleCtrl.monsterCtrl.pushState("OT", null, true);
	}
}
