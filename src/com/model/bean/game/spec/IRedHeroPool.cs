/*
 * Same Id plus HeroList shape as IOneSummonPool and ITenSummonPool.
 */
namespace com.model.bean.game.spec
{
    public class IRedHeroPool
    {
        public string Id { get; set; }
        public string[] HeroList { get; set; }
    }
}
