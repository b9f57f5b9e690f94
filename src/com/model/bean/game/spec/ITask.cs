/*
 * Data-only record of one task row; StartTime, CloseTime and MaxProgress are kept as strings, so
 * any parsing is left to callers, and Prev and Next are plain strings that nothing here checks
 * against existing rows.
 */
using System;

namespace com.model.bean.game.spec
{
    public class ITask
    {
        public string Id { get; set; }
        public int Type { get; set; }
        public int Trigger { get; set; }
        public string[] TriggerParam { get; set; }
        public int Condition { get; set; }
        public string StartTime { get; set; }
        public string CloseTime { get; set; }
        public string[] ConditionParam { get; set; }
        public string MaxProgress { get; set; }
        public string Prev { get; set; }
        public string Next { get; set; }
        public int VitalityNum { get; set; }
        public string[] AwardList { get; set; }
        public string StateName { get; set; }
        public int Ranking { get; set; }
    }
}
