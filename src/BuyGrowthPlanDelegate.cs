/*
 * Buys the growth plan for the current player. onClick rejects the tap when the plan is already
 * owned, when the VIP level is below the plan's limit, or when any resource falls short; otherwise
 * it posts a growth-plan activity operation. The response handler merges the returned profile,
 * reloads the growth-plan view on rootCtrl, which onClick stored, and refreshes resources on the
 * main UI.
 */
using System;
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Event;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;


using Object = System.Object;
public class BuyGrowthPlanDelegate : UIDelegate
{
    public GameObject rootObj;
    
    UIActivityController rootCtrl;

    public void onClick(GameObject obj)
    {
        rootCtrl = rootObj.GetComponent<UIActivityController>();

        DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

        if (playerData.BuyGrowhPlan == true)
        {
            UIManager.Instance.popErrorDlg("ui.plan.is.buy");
            return;
        }

        // The plan is always read from the spec entry with id "1".
        IGrowthPlan growthDataSpec = FennoDexApplication.getSpecItem<IGrowthPlan>("1");

        if (playerData.VipLevel < growthDataSpec.VipLvLimit)
        {
            UIManager.Instance.popErrorDlg("ui.vipLevel.less.than.limit");
            return;
        }
        //足够支付累计的价钱
        for (int i = 0; i < growthDataSpec.Price.Length; ++i)
        {
            if (playerData.CurRes[i] - growthDataSpec.Price[i] < 0)
            {
                UIManager.Instance.popErrorDlg("ui.money.not.enough.growthplan");
                return;
            }
        }

        HttpRequest httpRequest = HttpRequest.createInstance(typeof(MActivityOperation));
        httpRequest.HandleMessage = handleHttpMessage;

        MActivityOperation mActivity = httpRequest.RequestData as MActivityOperation;
        mActivity.OpType = MActivityOperationConstants.GROWTH_PLAN;
        mActivity.PlayerId = playerData.Id_I;
        HttpTransport.Instance.post(httpRequest);
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        MActivityOperation mtask = MessageUtil.getResponseData(req) as MActivityOperation;
        if (mtask.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(mtask.ResPlayerProfile);
        }

        rootCtrl.getTaskList(4);

        rootCtrl.initGrowthPlanActivity();

        // The main UI is reached through the HomeController on the shared "HomeRoot" object.
        GameObject ui_root = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController homeCtrl = ui_root.GetComponent<HomeController>();
        UIMainController mainUICtrl = homeCtrl.mainUIObject.GetComponent<UIMainController>();
        mainUICtrl.updateRes();

        K0Util.instance.checkMessageExtension(mtask);
        UIManager.waiting.hide();
    }
}
