/*
 * Buys the selected shop item after confirmation. buy builds a BUY_EQUIP MShopOperation from the
 * current city and two entries in the shared Variables table, posts it and shows the waiting
 * indicator. handleMessage copies each non-null part of the reply (shop, profile, award lists,
 * bag) into player data. It then refreshes the currency display, pops one UI layer and hides the
 * indicator.
 */
using System;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.model.thrift.game;
using com.model.bean.game.spec;
using com.message.thrift.city;
using FennoDex.Resource;

public class BuyShopEquipDelegate : UIDelegate
{
    public void onClick(GameObject obj)
    {
        UIManager.Instance.popConfirmDlg("ui.buy.equip.confirm", buy, null, "CommonConfirm-2");
      
    }

    void buy()
    {
        DCity city = HomeController.getCity(false);
        
        HttpRequest req = HttpRequest.createInstance(typeof(MShopOperation));

        req.HandleMessage = handleMessage;
        MShopOperation args = (MShopOperation)req.RequestData;
        args.OpType = MShopOperationConstants.BUY_EQUIP;
        args.CityId = city.Id_I;
        // The item id and shop type must already be stored under these keys. The as cast gives
        // null for a value that is not a string.
        args.EquipId = FennoDexApplication.Instance.Variables["selectShopItem"] as String;
        args.ShopType = FennoDexApplication.Instance.Variables["shopType"] as String;

        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    void handleMessage(IRequest req)
    {
        MShopOperation resp = (MShopOperation)MessageUtil.getResponseData(req);

        DBag bag = resp.ResBag;
        DCity city = resp.ResCity;
        DShop shop = resp.ResShop;

        if (shop != null)
            K0Util.instance.updatePlayerData(shop);
      
        if (resp.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(resp.ResPlayerProfile);
            UIMainController.Instance.updateRes();
        }
        // Each award list is merged under its own name and skipped when the reply leaves it null,
        // so a purchase that yields only some item kinds touches only those lists.
        if (resp.Award.EquipList != null)
        {
            K0Util.instance.updatePlayerDataList("EquipList", resp.Award.EquipList);
        }

        if (resp.Award.GemList != null)
        {
            K0Util.instance.updatePlayerDataList("GemList", resp.Award.GemList);
        }
        if (resp.Award.MedicaList != null)
        {
            K0Util.instance.updatePlayerDataList("MedicaList", resp.Award.MedicaList);
        }
        if (resp.Award.PropList != null)
        {
            K0Util.instance.updatePlayerDataList("PropList", resp.Award.PropList);
        }  
        if (resp.Award.HeroChipList != null)
        {
            K0Util.instance.updatePlayerDataList("HeroChipList", resp.Award.HeroChipList);
        }
        if(resp.ResBag != null)
        {
            K0Util.instance.updatePlayerData(resp.ResBag);
        }
        // The currency display is refreshed only after the profile and bag are merged, so it reads
        // the new amounts.
        UIMainController.Instance.SetGoldAndDiamondAndFriend();
        UIManager.Instance.popUI(1, true);
        UIManager.waiting.hide();
        K0Util.instance.checkMessageExtension(resp);
    }
}
