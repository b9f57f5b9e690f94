/*
 * Resets the player's sky challenge count after checking the stored VIP data and resources, with a
 * confirmation step. onClick stops when SkyResetTimes is zero or below, and otherwise asks for
 * confirmation only if the resource at index 1 of CurRes is at least 20. The confirmed callback
 * posts the reset; the handler stores the returned profile and VIP data, shows the new
 * SkyChallengeTimes in the detail view and hides the waiting indicator.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.message.thrift.city;
using FennoDex.UI;
using FennoDex.Util;
using com.model.thrift.game;
using FennoDex.Event;

public class ResetSkyChallengeTimesDelegate : UIDelegate
{

    public UISkyDetailController uiRootCtrl;

    public void onClick(GameObject obj)
    {
        DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        DVip dvip = FennoDexApplication.Instance.Variables["DVip"] as DVip;
        if (dvip.SkyResetTimes <= 0)
        {
            UIManager.Instance.popErrorDlg("ui.confirmDlg.error.skyResetTimes is not enough");
            return;
        }
        else if (player.CurRes[1] >= 20)
        {
            UIManager.Instance.popConfirmDlg("ui.confirmDlg.confirm.reset sky or not", new PopConfirmDlgAction.callBack(resetSky), null, "CommonConfirm-2");
        }
        else
        {
            UIManager.Instance.popErrorDlg("ui.confirmDlg.error.diamond is not enough");

        }

    }

    private void resetSky()
    {
        HttpRequest req = HttpRequest.createInstance(typeof(MVipOperation));
        req.HandleMessage = new RequestCallback(handleMessage);
        MVipOperation param = req.RequestData as MVipOperation;
        param.OpType = MVipOperationConstants.RESET_SKY;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    private void handleMessage(IRequest req)
    {
        MVipOperation param = MessageUtil.getResponseData(req) as MVipOperation;
        if (param.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(param.ResPlayerProfile);
            // The label is refreshed only when a profile is returned; otherwise it keeps its old
            // text.
            uiRootCtrl.ownChallengeTimes.text = param.ResPlayerProfile.SkyChallengeTimes.ToString();
        }
        if (param.ResVipData != null)
        {
            K0Util.instance.updatePlayerData(param.ResVipData);

        }
        K0Util.instance.checkMessageExtension(param);
        UIManager.waiting.hide();

    }
}
