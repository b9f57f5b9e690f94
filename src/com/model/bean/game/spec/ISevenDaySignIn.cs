/*
 * Id plus an AwardList array that stays null until assigned.
 */
namespace com.model.bean.game.spec
{
    public class ISevenDaySignIn
    {
        public string Id { get; set; }
        public string[] AwardList { get; set; }
    }
}
