/*
 * Mutable property bag for one kingdom entry, with no methods or validation; reference-typed
 * members start null and numeric ones start at zero until set.
 */
namespace com.model.bean.game.spec
{
    public class IKingdom
    {
        public string Id { get; set; }
        public string Icon { get; set; }
        public int MaxLevel { get; set; }
        /// <summary>
        /// A float array, unlike the int fields around it, so fractional values survive.
        /// </summary>
        public float[] ExtendProperty { get; set; }
        public string[] Face { get; set; }
        public string[] SkillIdList { get; set; }
        public string[] Equip { get; set; }
        public string Animation { get; set; }
        public int TimeStartAI { get; set; }
        public int TimeLimit { get; set; }
        public int[] SkillInterval { get; set; }
        public float AttackSpeed { get; set; }
    }
}
