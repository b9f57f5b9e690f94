/*
 * Plain record of one skill's settings with no methods; most tuning values are float, while
 * MaxLevel, Job, IsActive, Target, AffectType, ExpendBubble and ExpendType are int.
 */
namespace com.model.bean.game.spec
{
    public class ISkill
    {
        public string Id { get; set; }
        public string Sound1 { get; set; }
        public string Sound2 { get; set; }
        public string Icon { get; set; }
        public int MaxLevel { get; set; }
        public int Job { get; set; }
        /// <summary>
        /// An int, not a bool, so the type itself does not limit it to two states.
        /// </summary>
        public int IsActive { get; set; }
        public int Target { get; set; }
        public float PowerAffectRate { get; set; }
        public int AffectType { get; set; }
        public float AffectValue { get; set; }
        public float AffectPercent { get; set; }
        public float ValueIncrease { get; set; }
        public int ExpendBubble { get; set; }
        public float Cd { get; set; }
        public int ExpendType { get; set; }
        public float ExpendValue { get; set; }
        public string Animation { get; set; }
        public string[] AnimEffect { get; set; }
        public string[] BuffList { get; set; }
    }
}
