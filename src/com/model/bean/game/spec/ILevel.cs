/*
 * Mutable record of one level's settings with no behaviour of its own; every member is an
 * auto-property, so strings and arrays are null and numbers zero until assigned.
 */
using System;

namespace com.model.bean.game.spec
{
    public class ILevel
    {
        public string Id { get; set; }
        public int Layer { get; set; }
        public string Background { get; set; }
        public int Type { get; set; }
        public int ChallengeTimes { get; set; }
        public string SkyLevel { get; set; }
        public int Difficulty { get; set; }
        public int Ap { get; set; }
        public int MaxHero { get; set; }
        public int Idx { get; set; }
        public string[] UnlockLevel { get; set; }
        public int Medicine { get; set; }
        public int Elemnent { get; set; }
        public int Thumb { get; set; }
        public string[] BossList { get; set; }
        public float BubbleProbability { get; set; }
        public long FuryTime { get; set; }
        public int MaxAwardItem { get; set; }
        public string[] NormalAwardList { get; set; }
        /// <summary>
        /// Stored apart from NormalAwardList; nothing here checks that the two arrays line up by
        /// index or length.
        /// </summary>
        public float[] NormalOddsList { get; set; }
        public string[] SpecialAwardList { get; set; }
        public float[] SpecialOddsList { get; set; }
        public string[] AwardList { get; set; }
        public int KingdomExp { get; set; }
        public int HeroExp { get; set; }
        /// <summary>
        /// MinAwardGold and MaxAwardGold are independent ints; no code here keeps Min from
        /// exceeding Max.
        /// </summary>
        public int MinAwardGold { get; set; }
        public int MaxAwardGold { get; set; }
        public string[] DialogueList1 { get; set; }
        public string[] DialogueList2 { get; set; }
    }
}
