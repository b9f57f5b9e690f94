/*
 * Id plus a single int RefreshTime, zero until assigned.
 */
namespace com.model.bean.game.spec
{
    public class IShopRefresh
    {
        public string Id { get; set; }
        public int RefreshTime { get; set; }
    }
}
