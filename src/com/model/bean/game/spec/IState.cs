/*
 * Id, a string Type and a string-array ConditionParam, with no logic.
 */
using System;

namespace com.model.bean.game.spec
{
    public class IState
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string[] ConditionParam { get; set; }
    }
}
