public class GameConstant
{
    /// <summary>
    /// Battle property numbers as modifyBattleProperty takes them (1-based).
    /// </summary>
    public enum BattleProperty
    {
        CURRENT_HP = 3
    }
}
