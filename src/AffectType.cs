/// <summary>
/// What a skill's value changes (ISkill.AffectType); ADD_MP takes the MP property number.
/// </summary>
public enum AffectType
{
    ADD_MP = 4
}
