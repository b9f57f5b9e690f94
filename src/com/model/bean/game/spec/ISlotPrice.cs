/*
 * Int array Price plus a single long Time value.
 */
namespace com.model.bean.game.spec
{
    public class ISlotPrice
    {
        public string Id { get; set; }
        public int[] Price { get; set; }
        public long Time { get; set; }
    }
}
