/*
 * Mutable record of one VIP row's limits with no methods; Exp is long, SummonTenOdd, GoldShop and
 * DungeonAward are floats, and the remaining limits are ints that default to zero.
 */
namespace com.model.bean.game.spec
{
    public class IVip
    {
        public string Id { get; set; }
        public long Exp { get; set; }
        public int SkillPointBuyTimes { get; set; }
        public int WorldRecruitTime { get; set; }
        public float SummonTenOdd { get; set; }
        public float GoldShop { get; set; }
        public int FreeShopTimes { get; set; }
        public int SummonOneHero { get; set; }
        public int AutoBattle { get; set; }
        public int SignRemedyDays { get; set; }
        public int OnePressUpEquip { get; set; }
        public int SweepTicket { get; set; }
        /// <summary>
        /// CanSweepTen, CanResetSkill, CanResetArena and CanResetKing are ints, not bools, so the
        /// type admits any integer.
        /// </summary>
        public int CanSweepTen { get; set; }
        public int PowerBuyTimes { get; set; }
        public int GoldBuyTimes { get; set; }
        public int LevelResetTimes { get; set; }
        public int CanResetSkill { get; set; }
        public int ArenaBuyTimes { get; set; }
        public int CanResetArena { get; set; }
        public int KingTimes { get; set; }
        public int SkyResetTimes { get; set; }
        public int KingBuyTimes { get; set; }
        public int CanResetKing { get; set; }
        public float DungeonAward { get; set; }
        public int GuildAward { get; set; }
        public int Diamond { get; set; }
        /// <summary>
        /// The only array property here; null until assigned.
        /// </summary>
        public string[] ItemList { get; set; }
    }
}
