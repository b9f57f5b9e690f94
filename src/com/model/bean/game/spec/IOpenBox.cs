/*
 * Four separate award-id arrays plus AwardNum; no code here relates AwardNum's length to them.
 */
namespace com.model.bean.game.spec
{
    public class IOpenBox
    {
        public string Id { get; set; }
        public string[] AwardId1 { get; set; }
        public string[] AwardId2 { get; set; }
        public string[] AwardId3 { get; set; }
        public string[] AwardId4 { get; set; }
        public int[] AwardNum { get; set; }
    }
}
