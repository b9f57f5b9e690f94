/**
 * 元素属性类型
 */
public enum ElementPropertyType
{
    /// <summary>
    /// Numbered from 1; zero matches no element.
    /// </summary>
    FIRE = 1, //火
    ICE = 2, //冰
    NATURE = 3, //自然
    DARK = 4,  //暗
    LIGHT = 5 //光
}
