/*
 * Same five-field shape as the other shop records, with no shared base type.
 */
namespace com.model.bean.game.spec
{
    public class IPvpShop
    {
        public string Id { get; set; }
        public string PropId { get; set; }
        public int PropNum { get; set; }
        public int DrawPrice { get; set; }
        public int RefreshPrice { get; set; }
    }
}
