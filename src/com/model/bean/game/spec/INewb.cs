/*
 * Record of one step configuration with no logic; Param, TriggerParam and ConditionParam are
 * string arrays, so any numbers inside them are left for calling code to parse.
 */
using System;

namespace com.model.bean.game.spec
{
    public class INewb
    {
        public string Id { get; set; }
        public int Idx { get; set; }
        public int LimitLevel { get; set; }
        public string Scene { get; set; }
        public int IsStep { get; set; }
        public string CameraAnchor { get; set; }
        public string CameraAnchorRef { get; set; }
        public int Type { get; set; }
        public string[] Param { get; set; }
        public int TriggerType { get; set; }
        public string[] TriggerParam { get; set; }
        public int PlotType { get; set; }
        public int Condition { get; set; }
        public string[] ConditionParam { get; set; }
    }
}
