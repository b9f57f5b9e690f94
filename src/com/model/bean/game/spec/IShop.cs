/*
 * Same five fields as IHeroSoulShop, IKingdomShop and IPvpShop, declared independently.
 */
namespace com.model.bean.game.spec
{
    public class IShop
    {
        public string Id { get; set; }
        public string PropId { get; set; }
        public int PropNum { get; set; }
        public int DrawPrice { get; set; }
        public int RefreshPrice { get; set; }
    }
}
