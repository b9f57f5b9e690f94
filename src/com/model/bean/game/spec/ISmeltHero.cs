/*
 * Id-to-count record, same shape as IRebirthHeroDiamond.
 */
namespace com.model.bean.game.spec
{
    public class ISmeltHero
    {
        public string Id { get; set; }
        public int Num { get; set; }
    }
}
