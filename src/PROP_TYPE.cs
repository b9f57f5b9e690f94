/// <summary>
/// IProp.Type of the props that have a use button (1 is the hero exp potion). Values guessed in listed order.
/// </summary>
public enum PROP_TYPE
{
    SYNTHESIS_MATERIAL = 2,
    GIVE_POWER = 3,
    PHYSICAL_STRENGTH = 4,
    REDUCE_IMPRISON_TIME = 5
}
