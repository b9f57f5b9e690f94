using UnityEngine;

/// <summary>
/// Vip界面释放的类型
/// 只用来区分是从哪个界面打开的原来store界面的VIP
/// </summary>
public enum UIVipShowType
{
    /// <summary>
    /// Zero is the default, so an unset value means VST_SHOP.
    /// </summary>
    VST_SHOP = 0, //商店
    VST_PRIVILEGE = 1 //特权界面
}
