/*
 * Contract for a named event carrying a string-keyed parameter dictionary.
 */
using System;
using System.Collections.Generic;

namespace FennoDex.Event
{
    /**
     * 基础事件类
     */
    public interface IEvent
    {
        String Name { get; set; }

        Dictionary<String, Object> Param { get; }
    }
}
