/// <summary>
/// Index into the resource lists (DPlayerProfile.CurRes, spec prices, award Res): 0 is gold, 1 diamond.
/// </summary>
public enum ResourceType
{
    GOLD = 0
}
