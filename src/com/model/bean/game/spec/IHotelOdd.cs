/*
 * Nothing here keeps the Pool and Odds arrays the same length.
 */
namespace com.model.bean.game.spec
{
    public class IHotelOdd
    {
        public string Id { get; set; }
        public string[] Pool { get; set; }
        public float[] Odds { get; set; }
    }
}
