/*
 * Drives login from the world selection screen through two chained HTTP requests. A click checks
 * the chosen world, then either shows the manual input form or calls login. login needs an account
 * already stored in Variables; without one it hands off to the native SDK login. The MLogin reply
 * handler saves the token, account id and world url, then posts MEnterGame, whose reply loads the
 * full player state and moves the login screen to its loading view. The worldId, account, password
 * and loginCtrl fields carry values between these callbacks, so onClick must run first.
 */
using System;
using FennoDex.Delegate;
using UnityEngine;
using FennoDex.Event;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.message.thrift.global;
using com.message.thrift.login;
using FennoDex.Application;
using FennoDex.Util;
using com.model.thrift.game;
using com.model.thrift.@global;
using FennoDex.UI;
using K0.Native;

public class ToInputDelegate : UIDelegate
{
    public GameObject loginRoot;
    string worldId;
    string account;
    string password;
    /// <summary>
    /// Default channel, overwritten from Variables once login reaches the request.
    /// </summary>
    private string channelId = "none";
    LoginController loginCtrl;
    public ToInputDelegate()
    {

    }

    public void onClick(GameObject obj)
    {
        loginCtrl = loginRoot.GetComponent<LoginController>();
        // A chosen world whose Status is 2 stops here with an error dialog and no request.
        if (loginCtrl.chooseWorld.Status == 2)
        {
            UIManager.Instance.popErrorDlg("ui.comfirm.error.the server is fixing");
            return;
        }
        String withSDK = PlayerPrefs.GetString("WithSDK");
        // A missing or empty WithSDK preference sends the user to the manual input form; any
        // stored value takes the account-based login path.
        if (withSDK.Equals(string.Empty))
        {
            loginCtrl.showInput();
        }
        else
        {
            login();
        }
    }

    private void login()
    {
        // Without an account in Variables, the native SDK login is started and nothing is posted
        // here.
        if (!FennoDexApplication.Instance.Variables.ContainsKey("account"))
        {
            NativeCaller.sdkLogin();
            return;
        }
        worldId = (String)FennoDexApplication.Instance.Variables["WorldId"];
        account = (String)FennoDexApplication.Instance.Variables["account"];
        channelId = (String)FennoDexApplication.Instance.Variables["ChannelId"];
        // An account ending in null falls back to the manual input form instead of being sent.
        if (account.EndsWith("null"))
        {
            loginCtrl.showInput();
            return;
        }
        ResourceLoadAction.isLoading = true;
        // The password sent is the account string itself.
        password = account;
        Debug.Log("Game start, the worldId is " + worldId);
        HttpRequest req = HttpRequest.createInstance(typeof(MLogin));
        req.HandleMessage = handleHttpMessage;
        MLogin requestData = req.RequestData as MLogin;
        requestData.OpType = MLoginConstants.REGISTER_LOGIN;
        requestData.ChannelId = channelId;
        requestData.Account = account;
        requestData.Password = password;
        requestData.IsDebug = false;
        requestData.WorldId = worldId;
        HttpTransport.Instance.post(req);
        // The waiting indicator stays up across both requests and is hidden only at the end of
        // handleMessage.
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        MLogin responseData = MessageUtil.getResponseData(req) as MLogin;
        // The account and password are saved to PlayerPrefs only after a login reply arrives.
        PlayerPrefs.SetString("account", account);
        PlayerPrefs.SetString("password", password);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "Token", responseData.Token);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "AccountId", responseData.AccountId);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "world", loginCtrl.chooseWorld);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "url", loginCtrl.chooseWorld.Url);

        PlayerPrefs.SetString("url", loginCtrl.chooseWorld.Url);
        GameDataStatistics.setAccountId(responseData.AccountId);
        GameDataStatistics.setAccountName(account);
        GameDataStatistics.setGameServer(worldId);

        // Entering the game uses the world id kept from login and the account id from this reply,
        // so this request can only follow the MLogin reply.
        HttpRequest enterReq = HttpRequest.createInstance(typeof(MEnterGame));
        enterReq.HandleMessage = handleMessage;
        MEnterGame requestData = enterReq.RequestData as MEnterGame;
        requestData.WorldId = worldId;
        requestData.AccountId = responseData.AccountId;
        HttpTransport.Instance.post(enterReq);
    }






    private void handleMessage(IRequest req)
    {
        MEnterGame responseData = MessageUtil.getResponseData(req) as MEnterGame;
        // Each profile and list in the enter-game reply is written into player data under its own
        // key; KingdomTenList is stored under the KingdomList key.
        K0Util.instance.updatePlayerData(responseData.PlayerProfile);
        K0Util.instance.updatePlayerData(responseData.CityProfile);
        K0Util.instance.updatePlayerDataList("BuildingList", responseData.BuildingList);
        K0Util.instance.updatePlayerDataList("HeroList", responseData.HeroList);
        K0Util.instance.updatePlayerDataList("HeroBagList", responseData.HeroBagList);
        K0Util.instance.updatePlayerDataList("DungeonList", responseData.DungeonList);
        K0Util.instance.updatePlayerDataList("EquipList", responseData.EquipList);
        K0Util.instance.updatePlayerDataList("GemList", responseData.GemList);
        K0Util.instance.updatePlayerDataList("MedicaList", responseData.MedicaList);
        K0Util.instance.updatePlayerDataList("SkyLevelList", responseData.SkyLevelList);
        K0Util.instance.updatePlayerDataList("WorldLevelList", responseData.WorldLevelList);
        K0Util.instance.updatePlayerData(responseData.GlobalProfile);
        K0Util.instance.updatePlayerData(responseData.BagProfile);
        K0Util.instance.updatePlayerDataList("PvpShopList", responseData.PvpShopList);
        K0Util.instance.updatePlayerDataList("GuildShopList", responseData.GuildShopList);
        K0Util.instance.updatePlayerDataList("KingdomShopList", responseData.KingdomShopList);
        K0Util.instance.updatePlayerDataList("ActivityShopList", responseData.ActivityShopList);
        K0Util.instance.updatePlayerDataList("NormalShopList", responseData.NormalShopList);
        K0Util.instance.updatePlayerDataList("EquipChipList", responseData.EquipChipList);
        K0Util.instance.updatePlayerDataList("HeroChipList", responseData.HeroChipList);
        K0Util.instance.updatePlayerDataList("FriendList", responseData.FriendList);
        K0Util.instance.updatePlayerDataList("KingdomList", responseData.KingdomTenList);
        K0Util.instance.updatePlayerDataList("PropList", responseData.PropList);
        K0Util.instance.updatePlayerData(responseData.VipData);
        K0Util.instance.updatePlayerData(responseData.ResShop);
        // Only the first prop whose RefId is prop-1 is stored as PropGift; if none matches,
        // PropGift is left as it was.
        foreach (DProp prop in responseData.PropList)
        {
            if (prop.RefId == "prop-1")
            {
                LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "PropGift", prop);
                break;
            }
        }

        K0Util.instance.updatePlayerData(responseData.Kingdom);


        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "PlayerId", responseData.PlayerProfile.Id_I);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "NickName", responseData.PlayerProfile.NickName_K);
        K0Util.instance.checkMessageExtension(responseData);
        NativeCaller.submitLoginGameRole("1");
        // The login screen switches to its loading view only after all the player data above is
        // stored.
        loginCtrl.hideAll();
        loginCtrl.showLoading();
        UIManager.waiting.hide();
    }





}
