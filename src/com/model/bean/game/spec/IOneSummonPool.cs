/*
 * Id plus hero list; IRedHeroPool and ITenSummonPool repeat this shape.
 */
namespace com.model.bean.game.spec
{
    public class IOneSummonPool
    {
        public string Id { get; set; }
        public string[] HeroList { get; set; }
    }
}
