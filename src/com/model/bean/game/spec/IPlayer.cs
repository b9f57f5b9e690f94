/*
 * Data-only record; Exp1, Exp2, Power, RevenueNum and Cooldown are long, so they can exceed int's
 * 2,147,483,647 limit, while the remaining counts are int.
 */
namespace com.model.bean.game.spec
{
    public class IPlayer
    {
        public string Id { get; set; }
        public long Exp1 { get; set; }
        public long Exp2 { get; set; }
        public long Power { get; set; }
        public int PowerUp { get; set; }
        public int ThreeSpace { get; set; }
        public int SixSpace { get; set; }
        public int NineSpace { get; set; }
        public int BuildingNum { get; set; }
        public int DungeonNum { get; set; }
        public long RevenueNum { get; set; }
        public int BagNum { get; set; }
        /// <summary>
        /// A single string, unlike the array-typed Give and BattlePropertyAll.
        /// </summary>
        public string NewFunction { get; set; }
        public int FiredNum { get; set; }
        public int[] Give { get; set; }
        public long Cooldown { get; set; }
        public int[] BattlePropertyAll { get; set; }
    }
}
