/*
 * Starts a diamond purchase from a shop item. onClick refuses when the current channel's spec has
 * payments switched off, then asks for confirmation. Depending on the "WithSDK" player preference,
 * it either creates an order on the game server (buyDiamond, answered by handleMessage) or hands
 * the payment to the native SDK (confirmBuyDiamond). diamondItemInfo is copied from the item
 * controller in onClick and read by both confirm callbacks, so they rely on onClick having run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using LitJson;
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
using K0.Native;

public class BuyDiamondDelegate : UIDelegate
{
    public UIShopDiamondItemController uiRootCtrl;

    private IDiamondShop diamondItemInfo;

    public void onClick(GameObject obj)
    {
        string channelId = string.Empty;
        if (FennoDexApplication.Instance.Variables.ContainsKey("ChannelId"))
        {
            channelId = (string)FennoDexApplication.Instance.Variables["ChannelId"];
        }
        IChannel channelSpec = FennoDexApplication.getSpecItem<IChannel>(channelId);
        // A missing channel spec passes this check; only a spec with PayFlag 0 blocks the
        // purchase.
        if (channelSpec != null && channelSpec.PayFlag == 0) {
            UIManager.Instance.popErrorDlg("ui.confirm.error.charge function is not open");
            return;
        }
        diamondItemInfo = uiRootCtrl.diamondItemInfo;
        // PlayerPrefs.GetString returns an empty string for an absent key, so a device with no
        // "WithSDK" value takes the server-order path.
        if (PlayerPrefs.GetString("WithSDK").Equals(string.Empty))
        {
            UIManager.Instance.popConfirmDlg("ui.confirmDlg.confirm.context.confrim buy diamond",
                new PopConfirmDlgAction.callBack(buyDiamond),
                null,
                "CommonConfirm-2");
        }
        else
        {
            UIManager.Instance.popConfirmDlg("ui.confirmDlg.confirm.context.confrim buy diamond",
                new PopConfirmDlgAction.callBack(confirmBuyDiamond),
                null,
                "CommonConfirm-2");
        }
        
    }

    //创建订单
    private void buyDiamond()
    {
        DCity homeData = FennoDexApplication.Instance.Variables["DCity"] as DCity;

        HttpRequest httpRequest = HttpRequest.createInstance(typeof(MVipOperation));
        httpRequest.HandleMessage = handleMessage;
        MVipOperation vipOperator = httpRequest.RequestData as MVipOperation;
        vipOperator.OpType = MVipOperationConstants.BUY_DIAMOND;
        vipOperator.DiamondId = diamondItemInfo.Id;
        vipOperator.CityId = homeData.Id_I;
        HttpTransport.Instance.post(httpRequest);
        // The overlay is hidden again at the end of handleMessage.
        UIManager.waiting.show();
    }

    private void handleMessage(IRequest req)
    {
        MVipOperation mBuyItem = MessageUtil.getResponseData(req) as MVipOperation;
        // VIP data and profile are each applied only when present, and setVipLevel runs after
        // either one so the shown level follows whichever arrived.
        if (mBuyItem.ResVipData != null)
        {
            K0Util.instance.updatePlayerData(mBuyItem.ResVipData);

            //更新vip 等级
            UIMainController.Instance.setVipLevel();
        }
        if (mBuyItem.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(mBuyItem.ResPlayerProfile);
            //更新vip 等级
            UIMainController.Instance.setVipLevel();
            UIMainController.Instance.updateRes();
        }

        AudioManager.instance.playUiSound("buy-1", gameObject, false);
        // These refreshes and the purchase sound run whatever the response contained.
        uiRootCtrl.uiRootCtrl.initVipInfo();
        UIMainController.Instance.initFirstCharge();

        K0Util.instance.checkMessageExtension(mBuyItem);
        UIManager.waiting.hide();
    }

    private void confirmBuyDiamond() {
        DPlayerProfile playData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        string worldId = (string)FennoDexApplication.Instance.Variables["WorldId"];

        JsonData strPool = FennoDexApplication.Instance.Config["string"] as JsonData;
        // For a Diamond value of 60 the product name is "60 diamonds".
        string productName = diamondItemInfo.Diamond.ToString() + " diamonds";
        string coinName = JsonUtil.getString(strPool, "ui.item.name.diamond");
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("Product_Id", diamondItemInfo.Id);
        param.Add("Product_Name", productName);
        // The stored price is divided by 100 before formatting, so a stored 600 is sent as "6".
        param.Add("Product_Price", (diamondItemInfo.Price / 100).ToString());
        param.Add("Product_Count", "1");
        param.Add("Coin_Name", coinName);
        param.Add("Coin_Rate", "10");
        param.Add("Role_Id", playData.Id_I);
        param.Add("Role_Name", playData.NickName_K);
        param.Add("Role_Grade", playData.Level.ToString());
        param.Add("Role_Balance", diamondItemInfo.Diamond.ToString());
        param.Add("Server_Id", worldId);
        string url = (string)FennoDexApplication.Instance.Variables["url"];
        // Every "entry" substring in the stored URL is replaced, so ".../entry" becomes
        // ".../anysdk/pay/pay_notify"; the result is passed to the SDK in the "EXT" field.
        url = url.Replace("entry", "anysdk/pay/pay_notify");
        param.Add("EXT", url);
        NativeCaller.sdkPay(param);
        //统计
        string orderId = Guid.NewGuid().ToString();
        string productId = diamondItemInfo.Id;
        float productPrice = uiRootCtrl.productPrice;
        string productPriceUnit = uiRootCtrl.productPriceUnit;
        int productQuantity = diamondItemInfo.Diamond;
        // As in onClick, a missing "ChannelId" falls back to the empty id.
        string paymentType = FennoDexApplication.Instance.Variables.ContainsKey("ChannelId") ? (string)FennoDexApplication.Instance.Variables["ChannelId"] : string.Empty;
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "OrderId", orderId);
        GameDataStatistics.onChargeRequest(orderId, productId, productPrice, productPriceUnit, productQuantity, paymentType);
        UIManager.waiting.show();
    }
}
