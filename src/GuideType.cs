/**
 * 新手指引触发类型
 */
public enum GuideType
{
    /// <summary>
    /// Zero is the enum default, so an unset field means no trigger.
    /// </summary>
    GT_NONE = 0, //没有触发类型
    GT_SUMMON_HERO =1, //招英雄
    GT_ASSIST_FIGHT_HERO = 2, //上助战英雄
    GT_ACTIVITY = 3, //活动
    GT_DAILY_TASK_FINISH = 4, //日常任务
    GT_DAILY_TASK = 5 //日常任务  
}
