/// <summary>
/// DDungeon.State: 4 is an open dungeon holding its fight (DungeonController).
/// </summary>
public enum DungeonState
{
    DS_FIGHTING = 4
}
