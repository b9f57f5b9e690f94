/*
 * Shares the Id plus HeroList shape with IOneSummonPool and IRedHeroPool.
 */
namespace com.model.bean.game.spec
{
    public class ITenSummonPool
    {
        public string Id { get; set; }
        public string[] HeroList { get; set; }
    }
}
