/// <summary>
/// DDungeon.FightState: 0 is a dungeon with no fight running, where a team may be changed.
/// </summary>
public class ItemState
{
    public const int UNDERGROUND = 0;
}
