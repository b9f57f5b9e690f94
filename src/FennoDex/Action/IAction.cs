/*
 * Contract for actions: a boolean pre-check, then execution against an event.
 */
using UnityEngine;
using FennoDex.Event;

namespace FennoDex.Action
{
    /**
     * Action执行的接口
     */
    public interface IAction
    {
        bool beforeExecute();
		
        void execute(IEvent e);
    }
}
