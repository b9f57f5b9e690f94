/*
 * One award row: AwardId, a float Probability and an int Num.
 */
namespace com.model.bean.game.spec
{
    public class IPropTable
    {
        public string Id { get; set; }
        public string AwardId { get; set; }
        public float Probability { get; set; }
        public int Num { get; set; }
    }
}
