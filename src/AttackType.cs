/**
 * 攻击类型
 */
public enum AttackType
{
    /// <summary>
    /// Values start at 1, so default(AttackType), which is 0, names no member.
    /// </summary>
    NORMAL_ATTACK = 1,//普通攻击
    SKILL_ATTACK = 2//技能攻击
}
