/*
 * Shows the announcement board once. The first execute records the home controller and shows the
 * waiting indicator; a static flag makes later executes do nothing. When the timer fires,
 * handleInvoke requests the announcement list unless the newbie guide is running. The response
 * pops UIBillBoard with the list, targeted at the home controller's object.
 */
using System.Collections.Generic;
using LitJson;
using FennoDex.Action;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using com.model.thrift.global;
using com.message.thrift.login;

public class ShowBillBoardAction : TimingAction
{
    /// <summary>
    /// Static, so after the first execute every later execute skips everything, including
    /// base.execute.
    /// </summary>
    private static bool hasBillBoardShow = false;

    private HomeController cityCtrl;

    public override void execute(IEvent e)
    {
        if (!hasBillBoardShow)
        {
            base.execute(e);
            object value = null;
            if (e.Param.TryGetValue("cityCtrl", out value))
            {
                cityCtrl = (HomeController)value;
            }
            hasBillBoardShow = true;

            UIManager.waiting.show();
            
        }
    }

    protected override void handleInvoke()
    {
        //在新手引导的时候 公告有点不和谐所以 在新手引导的时候,不要播公告
        if (!NewbFSM.instance.isRunning)
        {
            // The response arrives in handleHttpMessage, which also hides the waiting indicator
            // shown in execute.
            HttpRequest req = HttpRequest.createInstance(typeof(MAnnouncementList));
            req.HandleMessage = handleHttpMessage;
            HttpTransport.Instance.post(req);
        }
        else
        {
            UIManager.waiting.hide();
        }

        base.handleInvoke();     
    }

    private void handleHttpMessage(IRequest req)
    {
        MAnnouncementList result = MessageUtil.getResponseData(req) as MAnnouncementList;

        List<DAnnouncement> resList = result.AnnouncementList;

        GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
        e.Param.Add("uiName", "UIBillBoard");
        e.Param.Add("bundleName", "Home");
        e.Param.Add("param", resList);
        // The popup event targets the cityCtrl object taken from the "cityCtrl" parameter in
        // execute.
        EventManager.Instance.pushEvent(e, cityCtrl.gameObject);

        UIManager.waiting.hide();
    }
}
