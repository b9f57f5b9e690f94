/*
 * Action base that keeps a paused flag for subclasses; pause and resume only toggle isPaused.
 */
using UnityEngine;
using FennoDex.Event;

namespace FennoDex.Action
{
    /// <summary>
    /// 针对U3D实现的动作类基类
    /// </summary>
    public class FrameAction : AbstractAction
    {
        protected bool isPaused;

        public FrameAction()
            : base()
        {
        }


        public override void pause()
        {
            isPaused = true;
        }

        public override void resume()
        {
            isPaused = false;
        }
    }
}
