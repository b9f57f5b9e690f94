/*
 * Data-only record; NumList holds strings rather than numbers, so any numbers in it arrive as
 * text, and List0 through List4 are five separate arrays rather than one indexed collection.
 */
namespace com.model.bean.game.spec
{
    public class ISoulBox
    {
        public string Id { get; set; }
        public int Day { get; set; }
        public int Price { get; set; }
        public int SeeVipLv { get; set; }
        public int UseVipLv { get; set; }
        public string[] AwardIdList { get; set; }
        public string[] NumList { get; set; }
        public string[] List0 { get; set; }
        public string[] List1 { get; set; }
        public string[] List2 { get; set; }
        public string[] List3 { get; set; }
        public string[] List4 { get; set; }
    }
}
