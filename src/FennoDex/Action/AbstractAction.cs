/*
 * Base for event-driven actions. An ActionProcessor calls beforeExecute and then execute when an
 * event named by fireKey arrives. execute marks the action fired, which blocks further runs. A
 * later finish call reports back to the processor, starts resultAction, and re-arms the action if
 * it is AT_REPEAT.
 */
using UnityEngine;
using FennoDex.Event;
using FennoDex.Lua;

namespace FennoDex.Action
{
    /// <summary>
    /// 动作抽象基类
    /// </summary>
    public abstract class AbstractAction : LuaWrapper,IAction
    {
        public ActionType actionType;
        /// <summary>
        /// Event name this action answers to; ActionProcessor compares it with the event's Name,
        /// and finish hands it back to the processor.
        /// </summary>
        public string fireKey;
        public AbstractAction resultAction;

        protected bool fired;
        protected bool finished;

        protected AbstractAction():base()
        {
        }

        /// <summary>
        /// True only while fired is false: before the first execute, or after reset or a repeat
        /// finish clears it.
        /// </summary>
        public bool Finished
        {
            get
            {
                return !fired;
            }
        }

        public ActionProcessor processor
        {
            get;
            set;
        }

        /// <summary>
        /// 在执行之前判定是否执行
        /// </summary>
        /// <returns>The execute.</returns>
        public bool beforeExecute()
        {
            if (fired)
                return false;
            else
                return true;
        }

        public virtual void execute(IEvent e)
        {
            fired = true;
        }

        /// <summary>
        /// Notifies the processor before the follow-up runs; the follow-up gets a null event, so it
        /// must not read the event.
        /// </summary>
        public void finish()
        {
            finished = true;
            if (processor != null)
            {
                processor.onActionFinished(fireKey);
            }

            if (resultAction != null)
            {
                resultAction.execute(null);
            }
            // Clearing both flags lets beforeExecute accept the next matching event.
            if (actionType == ActionType.AT_REPEAT)
            {
                finished = false;
                fired = false;
            }
        }

        public void reset()
        {
            finished = false;
            fired = false;
            // Also drops any pending Invoke calls scheduled on this component.
            this.CancelInvoke();
        }

        public virtual void pause()
        {
        }

        public virtual void resume()
        {
        }
    }
}
