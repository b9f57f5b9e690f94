/// <summary>
/// Battle property numbers as modifyBattleProperty takes them (1-based, as BattlePropertyType).
/// </summary>
public enum PropertyType
{
    PT_HP = 3,
    PT_MP = 4
}
