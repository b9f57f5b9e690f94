/// <summary>
/// Skill constants: hero jobs (IHero.Job), the entries of ISkill.AnimEffect and the ISkill.Target kinds.
/// </summary>
public class Constant
{
    /// <summary>
    /// Job numbers start at 1, while the AnimEffect and Target values below start at 0.
    /// </summary>
    public const int JOB_TANK = 1;
    public const int JOB_ATTACK = 2;
    public const int JOB_MAGIC = 3;

    public const int STF_ANIM_EFFECT_SELF_EFFECT = 0;
    public const int STF_ANIM_EFFECT_SELF_JOINT = 1;
    public const int STF_ANIM_EFFECT_TARGET_EFFECT = 2;
    public const int STF_ANIM_EFFECT_TARGET_JOINT = 3;

    /// <summary>
    /// Target values run from 0 to 8 with no gaps, and the three team kinds 3 to 5 follow the order
    /// of JOB_TANK, JOB_ATTACK and JOB_MAGIC.
    /// </summary>
    public const int STF_TARGET_SELF = 0;
    public const int STF_TARGET_ENEMY = 1;
    public const int STF_TARGET_TEAM = 2;
    public const int STF_TARGET_TEAM_TANK = 3;
    public const int STF_TARGET_TEAM_ATTACK = 4;
    public const int STF_TARGET_TEAM_MAGIC = 5;
    public const int STF_TARGET_TEAM_ALL = 6;
    public const int STF_TARGET_TEAM_RANDOM = 7;
    public const int STF_TARGET_TEAM_LESSHP = 8;
}
