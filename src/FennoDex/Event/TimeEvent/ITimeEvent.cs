using FennoDex.Event;

namespace FennoDex.Event.TimeEvent
{
    /// <summary>
    /// Extends IEvent, so every timed event also carries Name and Param.
    /// </summary>
    public interface ITimeEvent : IEvent
    {
        // False means event is end, should be removed
        bool update();
    }
}
