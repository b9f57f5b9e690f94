/*
 * Data-only record; Exp is a long array, and both arrays stay null until assigned.
 */
namespace com.model.bean.game.spec
{
    public class ISkyland
    {
        public string Id { get; set; }
        public int Idx { get; set; }
        public string MonsterId { get; set; }
        public int MagicStone { get; set; }
        public string LevelId { get; set; }
        public long[] Exp { get; set; }
        public string[] AwardList { get; set; }
    }
}
