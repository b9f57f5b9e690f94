/**
 * 战斗属性
 */
public enum BattlePropertyType
{
    /// <summary>
    /// Starts at 1, so an index of 0 names no property.
    /// </summary>
    POWER = 1, //力量
    DEFEND = 2, //防御
    HP = 3, //生命
    MP = 4, //魔法
    HPR = 5, //生命恢复
    MPR = 6 //魔法恢复
}
