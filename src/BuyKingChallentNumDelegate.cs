/*
 * Buys extra kingdom challenge attempts through a confirm-then-request flow. A click checks the
 * player's resource and the remaining VIP purchases, then shows a confirm dialog whose confirm
 * action runs buy. buy posts an MKingdomOperation and shows the waiting indicator. The reply
 * handler writes the returned kingdom and VIP data into shared player state and refreshes the
 * attempts label.
 */
using UnityEngine;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;

using com.model.thrift.game;
using com.model.bean.game.spec;
using com.message.thrift.city;
using LitJson;


public class BuyKingChallentNumDelegate : UIDelegate
{
    public void onClick(GameObject obj)
    {
        DPlayerProfile player = HomeController.getPlayerProfile(false);

        DVip vip = FennoDexApplication.Instance.Variables["DVip"] as DVip;

        IVip vipspec = FennoDexApplication.getSpecItem<IVip>(vip.VipLevel.ToString());

        // A value below 20 at index 1 of CurRes stops here with an error dialog, before any
        // request is built.
        if (player.CurRes[1] < 20L)
        {
            UIManager.Instance.popErrorDlg("ui.confirmDlg.error.diamond is not enough");
            return;
        }
        if (vip.KingBuyTimes > 0)
        { 
            // The two arguments fill the confirm text: the remaining purchase count, then the
            // count configured for this VIP level. buy runs only if the player confirms.
            UIManager.Instance.popConfirmDlg("ui.King.isbuy",new object[]{vip.KingBuyTimes, vipspec.KingBuyTimes}, buy, null, "CommonConfirm-2");
        }
        else
        {
           UIManager.Instance.popErrorDlg("ui.King.notime");
        }
    }

    void buy()
    {
        HttpRequest req = HttpRequest.createInstance(typeof(MKingdomOperation));
        req.HandleMessage = handleHttpMessage;
        MKingdomOperation args = (MKingdomOperation)req.RequestData;

        args.OpType = MKingdomOperationConstants.BUY_CHALLENGE_NUM;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    void handleHttpMessage(IRequest req)
    {
        MKingdomOperation args = (MKingdomOperation)MessageUtil.getResponseData(req);
     
        K0Util.instance.updatePlayerData(args.ResKingdom);
        K0Util.instance.updatePlayerData(args.ResVip);

        JsonData stringTable = FennoDexApplication.Instance.Config["string"] as JsonData;

        // The label shows KingCompetitionNum from the reply, formatted through the string table
        // key rather than computed locally.
        UIKingSceneController.Instance.times.text = JsonUtil.getString(stringTable, "ui.kings.lefttime", new object[] { args.ResKingdom.KingCompetitionNum.ToString() });
        K0Util.instance.checkMessageExtension(args);
        UIManager.waiting.hide();

    }
}
