using FennoDex.Event;

namespace FennoDex.Action
{
    /// <summary>
    /// Calls the event's "callBack" once its "delay" has passed (LuaUtil.timingCallBack). It repeats,
    /// since LuaUtil reuses the action of a fireKey for later calls.
    /// </summary>
    public class TimingCallBackAction : TimingAction
    {
        public delegate void CallBack();

        private CallBack callBack;

        public TimingCallBackAction()
            : base()
        {
            actionType = ActionType.AT_REPEAT;
        }

        public override void execute(IEvent e)
        {
            callBack = e.Param["callBack"] as CallBack;
            base.execute(e);
        }

        protected override void handleInvoke()
        {
            if (callBack != null)
            {
                callBack();
            }
            finish();
        }
    }
}
