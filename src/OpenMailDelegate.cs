/*
 * Opens a mail: the click posts a CHANGE_MAIL_STATE request for the item's mail. Once the server
 * answers, the handler pops the UIMailPopup-1 screen with the mail and the mailbox controller.
 * Only the response's arrival triggers the popup; its content is not read.
 */
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using System.Collections.Generic;
using UnityEngine;

public class OpenMailDelegate : UIDelegate
{
    public UIMailItemController uiRootCtrl;

    private DMail mailData;

    public void onClick(GameObject obj)
    {
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

        // The mail is stored in a field so the handler passes the same object to the popup, where
        // MailAcceptDelegate later removes it from the mailbox list.
        mailData = uiRootCtrl.mailData;

        HttpRequest request = HttpRequest.createInstance(typeof(MMail));
        request.HandleMessage = handleMessage;

        MMail message = request.RequestData as MMail;
        message.OpType = MMailConstants.CHANGE_MAIL_STATE;
        message.PlayerId = playerProfile.Id_I;
        message.MailId = mailData.Id_I;
        HttpTransport.Instance.post(request);
        UIManager.waiting.show();
    }

    private void handleMessage(IRequest req)
    {
        MMail rsp = MessageUtil.getResponseData(req) as MMail;

        GameObject rootParent = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        GameEvent gamePopEvt = LuaUtil.createGameEvent("Game.PopUI");
        gamePopEvt.Param.Add("uiName", "UIMailPopup-1");
        gamePopEvt.Param.Add("bundleName", "Home");

        Dictionary<string, object> tempParam = new Dictionary<string, object>();
        tempParam.Add("mailData", mailData);
        tempParam.Add("mailBox", uiRootCtrl.uiMailCtrl);

        gamePopEvt.Param.Add("param", tempParam);
        EventManager.Instance.pushEvent(gamePopEvt, rootParent);

        UIManager.waiting.hide();
    }
}
