/*
 * Registers a new account from three input fields, then chains straight into login and game entry
 * through three HTTP requests, each callback posting the next one. onClick validates the input and
 * posts the registration; handleHttpMessage posts a login; handleLoginMessage stores the session
 * values and posts an enter-game request; handleMessage loads the returned player state and leaves
 * the login screen. The account, password, channelId and worldId fields carry values between these
 * callbacks, so each step relies on fields filled by an earlier step. The waiting indicator shown
 * in onClick is hidden only at the end of the chain.
 */
using System;
using FennoDex.Delegate;
using UnityEngine;
using FennoDex;
using System.Text.RegularExpressions;
using FennoDex.UI;
using com.model.bean.game.spec;
using FennoDex.Util;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Application;
using FennoDex.Loader;
using com.message.thrift.login;
using com.model.thrift.game;
using K0.Native;

public class RegisterDelegate : UIDelegate
{

    public GameObject passwordLabel;
    public GameObject accountLabel;
    public GameObject confirmLabel;
    public GameObject loginRoot;
    public LoginController loginCtrl;

    /// <summary>
    /// Filled in handleHttpMessage and read again by handleLoginMessage for statistics and the
    /// enter-game request.
    /// </summary>
    private string worldId;
    string account;

	string password;

	string confim;

    /// <summary>
    /// Stays "none" when the application variables hold no ChannelId; once read, the value remains
    /// for later clicks on the same component.
    /// </summary>
    string channelId = "none";

    public void onClick(GameObject obj)
    {

        account = accountLabel.GetComponent<UIInput>().value;
        password = passwordLabel.GetComponent<UIInput>().value;
        confim = confirmLabel.GetComponent<UIInput>().value;
        if (FennoDexApplication.Instance.Variables.ContainsKey("ChannelId"))
        {
            channelId = (string)FennoDexApplication.Instance.Variables["ChannelId"];
        }

        // The confirmation check runs before the format checks, so a mismatch is reported even
        // when the account is also malformed.
        if (!password.Equals(confim))
        {
            UIManager.Instance.popErrorDlg("ui.error.pwdNotSame");
            return;
        }

        // Accepts 6 to 12 characters, each a letter, digit or '@': "user@123" passes, while
        // "abc12" (too short) and "user_123" (underscore) fail. The same pattern is used for
        // account and password.
        Regex rex = new Regex(@"^[@A-Za-z0-9]{6,12}$");
        if (!rex.IsMatch(account))
        {
            UIManager.Instance.popErrorDlg("ui.error.usernameError");
            return;
        }

        if (!rex.IsMatch(password))
        {
            UIManager.Instance.popErrorDlg("ui.error.pwdError");
            return;
        }

        // Only the account and password go into the registration request; the channel id is used
        // later, for login.
        HttpRequest request = HttpRequest.createInstance(typeof(MRegister));
        request.HandleMessage = new RequestCallback(handleHttpMessage);
        MRegister param = request.RequestData as MRegister;
        param.Account = account;
        param.Password = password;

        HttpTransport.Instance.post(request);

        UIManager.waiting.show();

    }

    /// <summary>
    /// The registration response is not read here; its arrival starts the login request, using
    /// whatever the input fields hold at this moment.
    /// </summary>
    private void handleHttpMessage(IRequest req)
    {
        HttpRequest request = HttpRequest.createInstance(typeof(MLogin));
        request.HandleMessage = new RequestCallback(handleLoginMessage);
        MLogin param = request.RequestData as MLogin;
        account = accountLabel.GetComponent<UIInput>().value;
        password = passwordLabel.GetComponent<UIInput>().value;
        // The cast requires the variables to already hold a WorldId; the value is kept in the
        // field for the next two steps.
        worldId = (string)FennoDexApplication.Instance.Variables["WorldId"];
        param.OpType = MLoginConstants.LOGIN;
        param.ChannelId = channelId;
        param.Account = account;
        param.Password = password;
        param.WorldId = worldId;
        HttpTransport.Instance.post(request);

    }

    private void handleLoginMessage(IRequest req)
    {
        // The login response supplies the token and account id, which go into the shared variables
        // and statistics before the enter-game request is built from the same account id and the
        // world id kept from the previous step.
        MLogin param = MessageUtil.getResponseData(req) as MLogin;
        PlayerPrefs.SetString("account", account);
        PlayerPrefs.SetString("password", password);

        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "Token", param.Token);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "AccountId", param.AccountId);
        GameDataStatistics.setAccountId(param.AccountId);
        GameDataStatistics.setAccountName(PlayerPrefs.GetString("DeviceId"));
        GameDataStatistics.setGameServer(worldId);

        // The world picked in the login controller is published both as an object and as its url,
        // and the url is also saved to player preferences.
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "world", loginCtrl.chooseWorld);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "url", loginCtrl.chooseWorld.Url);
        PlayerPrefs.SetString("url", loginCtrl.chooseWorld.Url);

        HttpRequest enterGameRequest = HttpRequest.createInstance(typeof(MEnterGame));
        enterGameRequest.HandleMessage = new RequestCallback(handleMessage);
        MEnterGame enterParam = enterGameRequest.RequestData as MEnterGame;
        string accountId = param.AccountId;
        enterParam.WorldId = worldId;
        enterParam.AccountId = accountId;
        HttpTransport.Instance.post(enterGameRequest);
    }

    private void handleMessage(IRequest req)
    {
        // Each profile and list in the enter-game response is pushed into the shared player data,
        // mostly under a key matching its name; KingdomTenList is stored under "KingdomList".
        MEnterGame param = MessageUtil.getResponseData(req) as MEnterGame;
        K0Util.instance.updatePlayerData(param.PlayerProfile);
        K0Util.instance.updatePlayerData(param.CityProfile);
        K0Util.instance.updatePlayerDataList("BuildingList", param.BuildingList);
        K0Util.instance.updatePlayerDataList("HeroList", param.HeroList);
        K0Util.instance.updatePlayerDataList("HeroBagList", param.HeroBagList);
        K0Util.instance.updatePlayerDataList("DungeonList", param.DungeonList);
        K0Util.instance.updatePlayerDataList("EquipList", param.EquipList);
        K0Util.instance.updatePlayerDataList("GemList", param.GemList);
        K0Util.instance.updatePlayerDataList("MedicaList", param.MedicaList);
        K0Util.instance.updatePlayerDataList("SkyLevelList", param.SkyLevelList);
        K0Util.instance.updatePlayerDataList("WorldLevelList", param.WorldLevelList);
        K0Util.instance.updatePlayerData(param.GlobalProfile);
        K0Util.instance.updatePlayerData(param.BagProfile);
        K0Util.instance.updatePlayerDataList("PvpShopList", param.PvpShopList);
        K0Util.instance.updatePlayerDataList("GuildShopList", param.GuildShopList);
        K0Util.instance.updatePlayerDataList("KingdomShopList", param.KingdomShopList);
        K0Util.instance.updatePlayerDataList("ActivityShopList", param.ActivityShopList);
        K0Util.instance.updatePlayerDataList("NormalShopList", param.NormalShopList);
        K0Util.instance.updatePlayerDataList("EquipChipList", param.EquipChipList);
        K0Util.instance.updatePlayerDataList("HeroChipList", param.HeroChipList);
        K0Util.instance.updatePlayerDataList("FriendList", param.FriendList);
        K0Util.instance.updatePlayerDataList("KingdomList", param.KingdomTenList);
        K0Util.instance.updatePlayerDataList("PropList", param.PropList);
        K0Util.instance.updatePlayerData(param.VipData);
        K0Util.instance.updatePlayerData(param.ResShop);
        
        // Only the first prop whose RefId is "prop-1" is published as PropGift; if none matches,
        // the variable is left as it was.
        foreach (DProp item in param.PropList)
        {
            if (item.RefId=="prop-1")
            {   
                LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "PropGift", item);
                break;
            }
        }

        K0Util.instance.updatePlayerData(param.Kingdom);
        // PlayerId and NickName are read from the player profile, so the response must carry one.
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "PlayerId", param.PlayerProfile.Id_I);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "NickName", param.PlayerProfile.NickName_K);
        K0Util.instance.checkMessageExtension(param);
        NativeCaller.submitLoginGameRole("1");
        // The loading screen is shown and the other login UI hidden before the waiting indicator
        // is removed, ending the chain started in onClick.
        loginCtrl.showLoading();
        loginCtrl.hideAll();
        UIManager.waiting.hide();
    }
}
