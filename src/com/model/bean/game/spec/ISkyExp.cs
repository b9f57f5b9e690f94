/*
 * Holds Exp1 and Exp2 as longs, the same pair IPlayer declares.
 */
namespace com.model.bean.game.spec
{
    public class ISkyExp
    {
        public string Id { get; set; }
        public long Exp1 { get; set; }
        public long Exp2 { get; set; }
    }
}
