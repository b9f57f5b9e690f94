/// <summary>
/// Equipment slots (IEquip.Type): 3 is the two-handed weapon that shares the weapon anchor.
/// </summary>
public enum EquipType
{
    EQUIP_WEAPON = 1,
    EQUIP_SCEPTRE = 2,
    EQUIP_CANON = 3,
    EQUIP_HAT = 4,
    EQUIP_UPPER = 5,
    EQUIP_LOWER = 6
}
