/*
 * Plain shop-entry record with no logic; three other shop classes repeat this shape separately.
 */
namespace com.model.bean.game.spec
{
    public class IHeroSoulShop
    {
        public string Id { get; set; }
        public string PropId { get; set; }
        public int PropNum { get; set; }
        public int DrawPrice { get; set; }
        public int RefreshPrice { get; set; }
    }
}
