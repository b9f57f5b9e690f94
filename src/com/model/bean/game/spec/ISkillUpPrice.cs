/*
 * Four long cost fields; long allows values above int's 2,147,483,647 maximum.
 */
namespace com.model.bean.game.spec
{
    public class ISkillUpPrice
    {
        public string Id { get; set; }
        public long ActiveSkill { get; set; }
        public long PassiveSkill { get; set; }
        public long AwakenActiveSkill { get; set; }
        public long AwakenPassiveSkill { get; set; }
    }
}
