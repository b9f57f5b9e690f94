/*
 * Buys a skill point reset after checking VIP purchase times and resources. onClick picks one of
 * four outcomes from the stored VIP data, the player profile and the spec constant "constant-9";
 * only the last opens a confirmation whose callback posts the reset. The handler stores the
 * returned profile and VIP data, calls the main controller's refresh and the hero view's expBarUp,
 * and hides the waiting indicator.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using com.model.bean.game.spec;
using FennoDex.UI;
using FennoDex.Util;

public class ResetSkillPointDelegate : UIDelegate
{

    public UIHeroInfoController uiRootCtrl;


    public void onClick(GameObject obj)
    {
        DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        DVip dvip = FennoDexApplication.Instance.Variables["DVip"] as DVip;
        IVip vip = FennoDexApplication.getSpecItem<IVip>(dvip.VipLevel.ToString());
        IConstant constant = FennoDexApplication.getSpecItem<IConstant>("constant-9");
        // With no purchase times left, VIP level 0 gets the VIP-level error and any other level
        // the no-times error; for example, times 0 and level 2 gives the second message.
        if (dvip.VipBuySkillPointTimes == 0 && dvip.VipLevel == 0)
        {
            UIManager.Instance.popErrorDlg("ui.confirmDlg.error.this function need 1 of vipLevel");
        }
        else if (dvip.VipBuySkillPointTimes == 0 && dvip.VipLevel != 0)
        {
            UIManager.Instance.popErrorDlg("ui.confirmDlg.error.no.skillPoint.buy.times");
        }
        else if (player.CurRes[1] < constant.Value)
        {
            UIManager.Instance.popErrorDlg("ui.confirmDlg.error.need 20 diamond");
        }
        else
        {
            UIManager.Instance.popConfirmDlg("ui.confirmDlg.confirm.reset skill point or not", new object[2] { (int)constant.Value, dvip.VipBuySkillPointTimes }, new PopConfirmDlgAction.callBack(resetSkillPoint), null, "CommonConfirm-2");
        }
    }

    private void resetSkillPoint()
    {
        HttpRequest req = HttpRequest.createInstance(typeof(MPlayerProfileOperation));
        req.HandleMessage = new RequestCallback(handleHttpMessage);
        MPlayerProfileOperation param = req.RequestData as MPlayerProfileOperation;
        param.OpType = MPlayerProfileOperationConstants.RESET_SKILL_POINT;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        MPlayerProfileOperation param = MessageUtil.getResponseData(req) as MPlayerProfileOperation;
        if (param.PlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(param.PlayerProfile);
            UIMainController.Instance.SetGoldAndDiamondAndFriend();
            uiRootCtrl.expBarUp();
        }
        if (param.VipData != null)
        {
            K0Util.instance.updatePlayerData(param.VipData);

        }
        UIManager.waiting.hide();
    }

}
