using com.model.thrift.game;

/// <summary>
/// The enemy king of a king battle, fought as the boss (BattlePVEController treats it as
/// its BattleMonsterController); its kingdom is dKingdom.
/// </summary>
public class BattleKingController : BattleMonsterController
{
	public DKingdom dKingdom { get; set; }
}
