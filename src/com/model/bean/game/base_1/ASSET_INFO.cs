namespace com.model.bean.game.base_1
{
    /// <summary>
    /// Equipment slots (IEquip.Type): 3 is the two-handed item that takes the weapon slot.
    /// </summary>
    public enum ASSET_INFO
    {
        WEAPON = 1,
        SHIELD = 2,
        BACKPACK = 3,
        HELMET = 4,
        UPPERGARMENT = 5,
        LOWERGARMENT = 6
    }
}
