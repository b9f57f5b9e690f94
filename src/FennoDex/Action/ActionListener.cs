/*
 * Hook component that ActionProcessor looks up on its own GameObject to be told the fire key of
 * each action that finishes; the base handler ignores it.
 */
using FennoDex.Log;
using UnityEngine;

using System;
using FennoDex.Event;
using FennoDex.Util;

namespace FennoDex.Action
{
    /// <summary>
    /// 动作监听器，用于监听动作ACTION执行中触发的事件
    /// </summary>
    public class ActionListener : MonoBehaviour
    {
        public ActionListener():base()
        {
        }

        public virtual void onActionFinished(string eveName)
        {

        }
    }
}
