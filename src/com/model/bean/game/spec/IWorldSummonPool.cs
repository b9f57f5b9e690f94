/*
 * Holds only an Id, unlike the other summon pools that add HeroList.
 */
namespace com.model.bean.game.spec
{
    public class IWorldSummonPool
    {
        public string Id { get; set; }
    }
}
