/*
 * Id-to-count record; ISmeltHero has the identical two-field shape.
 */
namespace com.model.bean.game.spec
{
    public class IRebirthHeroDiamond
    {
        public string Id { get; set; }
        public int Num { get; set; }
    }
}
