namespace com.model.bean.game.base_1
{
    /// <summary>
    /// Hero and equipment jobs (IHero.Job, IEquip.Job): 1 warrior, 2 mage, 3 "mushi", as the job sprites show.
    /// </summary>
    public enum JOB_INFO
    {
        WARRIOR = 1,
        MAGICIAN = 2,
        HUNTER = 3
    }
}
