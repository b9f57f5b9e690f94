/*
 * Data-only record; GiftProperty is int while GiftExtend is float, and no code here links the
 * array lengths.
 */
namespace com.model.bean.game.spec
{
    public class ISuit
    {
        public string Id { get; set; }
        public string[] SuitFormula { get; set; }
        public int[] GiftElement { get; set; }
        public int[] GiftProperty { get; set; }
        public float[] GiftExtend { get; set; }
        public string[] SkillIdList { get; set; }
    }
}
