/**
 * 附加属性
 */
public enum ExtendPropertyType
{
    /// <summary>
    /// Numbered 1 to 7 with no gaps; zero matches no member.
    /// </summary>
    CRIT = 1,
    CRIT_HURT = 2,
    ANTI_CRIT = 3,
    GIFT_HURT = 3, // the home dungeon's gift damage reads this slot (HomeHeroAttackState adds getExtendProperty(3))
    ANTI_CRIT_HURT = 4,
    HURT_INCREASE = 5,
    HURT_DECREASE = 6,
    CURE_INCREASE = 7
}
