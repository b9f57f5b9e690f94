/*
 * Action that finishes itself once enough time has passed. execute can take the delay from the
 * event's "delay" parameter. FixedUpdate adds up frame time and, when the total reaches delay,
 * resets the timer and calls handleInvoke, which by default calls finish.
 */
using UnityEngine;
using FennoDex.Event;

namespace FennoDex.Action
{
    /// <summary>
    /// 计时器动作，到时后完成
    /// </summary>
    public class TimingAction : AbstractAction
    {
        /// <summary>
        /// 延时时间
        /// </summary>
        float delay;

       
        /// <summary>
        /// 计时器
        /// </summary>
        float time;

        float myTimer;

        bool isPause;


        public TimingAction():base()
        {
        }

        public override void execute(IEvent e)
        {
            // Without a "delay" key the previous delay, initially 0, is kept; a delay of 0
            // finishes on the first counted step.
            if (e.Param.ContainsKey("delay"))
                delay = float.Parse(e.Param["delay"].ToString());
            base.execute(e);
        }

        protected virtual void handleInvoke()
        {
            finish();
        }

        protected void FixedUpdate()
        {
            // Counts nothing until the action has fired.
            if (Finished)
                return;
            // While timeScale is 0 the timer stops, and the first step after play resumes is also
            // skipped.
            if(Time.timeScale==0)
            {
                isPause=true;
            }else
            {
                if(isPause)
                    isPause=false;
                else
                    myTimer+=Time.deltaTime;
            }

            // With delay 1 and a fixed step of 0.02, finish runs after about fifty counted steps.
            if (myTimer >= delay)
            {
                myTimer=0;
                handleInvoke();
            }
        }
    }
}
