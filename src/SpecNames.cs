public class SpecNames
{
    /// <summary>
    /// Slots of the roles' curBattle array (0-based; curBattle[2] is the current HP).
    /// </summary>
    public enum Enum_BattleProp
    {
        HP_CURRENT = 2
    }
}
