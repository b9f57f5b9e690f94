/*
 * Same five-field shop shape as IHeroSoulShop, IPvpShop and IShop, declared as its own type.
 */
namespace com.model.bean.game.spec
{
    public class IKingdomShop
    {
        public string Id { get; set; }
        public string PropId { get; set; }
        public int PropNum { get; set; }
        public int DrawPrice { get; set; }
        public int RefreshPrice { get; set; }
    }
}
