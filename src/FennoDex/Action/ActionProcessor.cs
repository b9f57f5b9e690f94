/*
 * Dispatches events to the actions in actionList on one GameObject. executeEvent runs each action
 * whose fireKey equals the event name and which has not yet fired. Before running an action it
 * sets itself as that action's processor, so the action's finish can call onActionFinished.
 * onActionFinished forwards the key to an ActionListener on the same object, if one exists. reset,
 * pause and resume pass through to every listed action.
 */
using UnityEngine;
using FennoDex.Lua;
using FennoDex.Event;
using FennoDex.Util;

namespace FennoDex.Action
{
    /// <summary>
    /// 事件动作执行器，主要用于执行一系列事件动作
    /// </summary>
    public class ActionProcessor : LuaWrapper
    {
        public ActionCollection actionList;

        public ActionProcessor()
            : base()
        {
        }

        public ActionCollection ActionList
        {
            get
            {
                return actionList;
            }
        }

        /// <summary>
        /// Actions that share a key all run, in list order; an action that has already fired is
        /// skipped by beforeExecute.
        /// </summary>
        public void executeEvent(IEvent e)
        {

            string eveName = e.Name;

            if (actionList != null)
            {
                foreach (ActionCollectionItem a in actionList.Param)
                {
                    if (a.Action != null)
                    {
                        if (a.Action.fireKey.Equals(eveName))
                        {
                            if (a.Action.beforeExecute())
                            {
                                a.Action.processor = this;
                                a.Action.execute(e);
                            }
                        }
                    }
                    else
                    {
                        // A null entry only logs a warning; the key printed is the event's name,
                        // since a null action has no key of its own.
                        Debug.LogWarning("there is a null action, the action's fireKey is " + eveName);
                    }
                }
            }

        }

        public void onActionFinished(string eventName)
        {
            // Without an ActionListener on this GameObject the notification is dropped.
            ActionListener als = base.gameObject.GetComponent<ActionListener>();
            if (als != null)
            {
                als.onActionFinished(eventName);
            }
        }

        /// <summary>
        /// 重置此动作执行器内所绑定的动作
        /// </summary>
        public void reset()
        {
            // Expects actionList and every entry's Action to be set, the same as pause and resume.
            foreach (ActionCollectionItem a in actionList.Param)
            {
                a.Action.reset();
            }
        }

        /// <summary>
        /// 暂停此动作执行器内所绑定的动作
        /// </summary>
        public void pause()
        {
            foreach (ActionCollectionItem a in actionList.Param)
            {
                a.Action.pause();
            }
        }

        /// <summary>
        /// 重新开始动执行动器内所绑定的动作
        /// </summary>
        public void resume()
        {
            foreach (ActionCollectionItem a in actionList.Param)
            {
                a.Action.resume();
            }
        }
    }
}
