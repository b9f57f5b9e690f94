/*
 * Refines a piece of equipment from the refine screen. A click checks three things: the selected
 * prop exists, enough of it is held, and the player's first resource covers the first cost entry.
 * It then posts an EQUIP_QUALITY_UP request and disables the refine button. The reply handler
 * reconciles the gem and prop lists and writes back the returned profile, hero or equipment, and
 * city. It then refreshes the refine screen and main UI and plays a sound. The ctrl field is set
 * on click and read again by the handler.
 */
using System;
using FennoDex.Delegate;
using UnityEngine;
using com.message.thrift.login;
using FennoDex.Application;
using FennoDex.Network.Http.Request;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.UI;
using com.message.thrift.global;
using com.model.thrift.@global;
using FennoDex.Util;
using com.model.bean.game.spec;
public class ToRefineDelegate : UIDelegate
{
    public GameObject uiRoot;
    private UIEquipRefineController ctrl;

    public ToRefineDelegate()
    {
    }
    public void onClick(GameObject obj)
    {
        ctrl = uiRoot.GetComponent<UIEquipRefineController>();
        DEquip equip = ctrl.equipData;
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        DGlobalProfile gProfile = FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;
        IHero hero = FennoDexApplication.getSpecItem<IHero>(ctrl.heroData.RefId);
        int refQuality = equip.Level + gProfile.EquipQualityLimit * equip.Quality;
        int[] cost = Reinforcement.Instance.getQualityPrice(equip);
        // The checks run in order and the first one that fails shows its error and returns, so a
        // missing prop is reported before any shortfall in count or gold.
        if(ctrl.prop == null)
        {
            UIManager.Instance.popErrorDlg("ui.have.no.this.prop");
            return;
        }
        // For example, holding 3 of the prop when propNum asks for 5 fails here.
        if(ctrl.prop.PropNum < ctrl.propNum)
        {
            UIManager.Instance.popErrorDlg("ui.have.no.enough.this.prop");
            return;
        }
        // Only index 0 of the cost array is compared, against index 0 of the player's current
        // resources; a cost of 1000 with 800 held fails.
        if(playerProfile.CurRes[0] < cost[0])
        {
            UIManager.Instance.popErrorDlg("ui.have.no.enough.refine.gold");
            return;
        }
        DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
        HttpRequest req = HttpRequest.createInstance(typeof(MEquipOperation));
        req.HandleMessage = handleHttpMessage;
        MEquipOperation requestData = req.RequestData as MEquipOperation;
        requestData.OpType = MEquipOperationConstants.EQUIP_QUALITY_UP;
        // The request sends the controller's equipment object and the hero id stored on that
        // equipment.
        requestData.ResEquip = ctrl.equipData;
        requestData.CityId = city.Id_I;
        requestData.BagId = bag.Id_I;
        requestData.HeroId = ctrl.equipData.HeroId;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
        //防止重复点击
        ctrl.canStrengthen.GetComponent<UIButton>().isEnabled = false;
    }

    private void handleHttpMessage(IRequest req)
    {
        
        MEquipOperation responseData = MessageUtil.getResponseData(req) as MEquipOperation;


        if (responseData.ResGemList != null)    //宝石
        {
            K0Util.instance.updatePlayerDataList("GemList", responseData.ResGemList);
            for (int i = 0; i < ctrl.gemList.Count; i++)
            {
                // The returned list is merged in first. Then every gem the screen listed that the
                // reply no longer contains is removed; matching uses List.Contains, so it depends
                // on the element type's equality.
                if (!responseData.ResGemList.Contains(ctrl.gemList[i]))
                {
                    K0Util.instance.removePlayerData("GemList", ctrl.gemList[i]);
                }
            }
        }
        if (responseData.ResPropList != null) //魔符
        {
            K0Util.instance.updatePlayerDataList("PropList",responseData.ResPropList);
            for (int i = 0; i < ctrl.propList.Count; i++)
            {
                // Props are reconciled the same way as gems.
                if (!responseData.ResPropList.Contains(ctrl.propList[i]))
                {
                    K0Util.instance.removePlayerData("PropList", ctrl.propList[i]);
                }
            }
        }

        if (responseData.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(responseData.ResPlayerProfile);
            UIManager.Instance.uiMainAttach.FindChild("MainUI").GetComponent<UIMainController>().updateRes();
        }
        // Exactly one of HeroList or EquipList is updated, depending on whether the reply carries
        // a hero.
        if (responseData.ResHero != null)
        {
            K0Util.instance.updatePlayerData("HeroList", responseData.ResHero);
        }
        
		if (responseData.ResHero == null)    //装备
		{
			K0Util.instance.updatePlayerData("EquipList", responseData.ResEquip);
        }
        ctrl.equipItemCtrl1.setInfo(responseData.ResEquip, ctrl.equipInfo);
        K0Util.instance.updatePlayerData(responseData.ResCity);
        // The refine flag is set and the chosen prop cleared before confirmReinforceEquip
        // refreshes the screen, so the next click fails the prop check until a prop is chosen
        // again.
        ctrl.isRefine = true;
        ctrl.prop = null;
        ctrl.confirmReinforceEquip();
        UIMainController.Instance.SetGoldAndDiamondAndFriend();
        PlayerPrefs.SetInt("JingLian", 2);
        K0Util.instance.checkMessageExtension(responseData);
        UIManager.waiting.hide();
        GameObject rootGameObject = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController root = rootGameObject.GetComponent<HomeController>();
        AudioManager.instance.playUiSound("weapUp-1", this.gameObject, false);
    }
}
