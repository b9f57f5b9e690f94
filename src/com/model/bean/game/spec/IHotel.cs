/*
 * Price record whose two array properties stay null until something assigns them.
 */
namespace com.model.bean.game.spec
{
    public class IHotel
    {
        public string Id { get; set; }
        public int[] DrawOncePrice { get; set; }
        public int[] DrawTenPrice { get; set; }
        public int GiftPrice { get; set; }
    }
}
