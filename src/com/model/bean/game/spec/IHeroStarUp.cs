/*
 * Data-only record; nothing here derives TotalUp from EveryUp, so both hold only assigned values.
 */
namespace com.model.bean.game.spec
{
    public class IHeroStarUp
    {
        public string Id { get; set; }
        public string[] StarUpProp { get; set; }
        public int ChipNum { get; set; }
        public int Gold { get; set; }
        public float EveryUp { get; set; }
        public float TotalUp { get; set; }
    }
}
