/*
 * Logs the player in and loads the game state through two chained requests. onClick reads the
 * account and an optional password from the inputs and posts MLogin. handleHttpMessage stores the
 * returned token and account, saves the chosen world and posts MEnterGame. handleMessage writes
 * every returned profile and list into the shared player data and moves the login screen to
 * loading. The account, password and worldId fields carry values from onClick to the callbacks.
 */
using System;
using System.Security;
using System.Runtime.Serialization.Json;
using UnityEngine;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.message.thrift.login;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using K0.Native;

public class LoginDelegate : UIDelegate {

	/** 输入密码的UIInput */
	public GameObject passwordUIInput;
	/** 帐号用UIInput */
	public GameObject accountUIInput;
	
	/// <summary>
	/// Supplies chooseWorld for the saved world and URL, and receives showLoading and hideAll once
	/// the game data arrives.
	/// </summary>
	public LoginController loginCtrl;
	
	private string account;
	private string password;
	private string worldId;
	
	public LoginDelegate() {}
	
	public void onClick(GameObject obj){
		HttpRequest request = HttpRequest.createInstance(typeof(MLogin));
		request.HandleMessage = new RequestCallback(handleHttpMessage);
		MLogin loginMessage = request.RequestData as MLogin;
		
		worldId = (string)(FennoDexApplication.Instance.Variables["WorldId"]); 
		account = accountUIInput.GetComponent<UIInput>().value;
		loginMessage.Account = account;
		// Without a password field, the login is sent with IsDebug true and no password.
		if(passwordUIInput != null){
			password = passwordUIInput.GetComponent<UIInput>().value;
			loginMessage.Password = password;
			loginMessage.IsDebug = false;
		}
		else{
			loginMessage.IsDebug = true;
		}
		
		// An empty account raises a COMMON_ERROR event with a message key and returns before
		// anything is posted, so the waiting indicator is never shown.
		if(account.Equals(string.Empty)){
			FrameworkEvent errorEvent = new FrameworkEvent(FrameworkEventType.COMMON_ERROR);
			errorEvent.Param.Add("message", "error.login.account");
			EventManager.Instance.pushEventAndExcute(errorEvent, FennoDexApplication.Instance.gameObject);
			return;
		}
		// ChannelId is optional in the shared variables; "none" is sent when it is absent.
		string channelId = "none";
		if(FennoDexApplication.Instance.Variables.ContainsKey("ChannelId")){
			channelId = (string)(FennoDexApplication.Instance.Variables["ChannelId"]);
		}
		loginMessage.ChannelId = channelId;
		loginMessage.WorldId = worldId; 
		loginMessage.OpType = MLoginConstants.LOGIN;
		HttpTransport.Instance.post(request);
		UIManager.waiting.show();
	}
	
	private void handleHttpMessage(IRequest req){
		MLogin li = MessageUtil.getResponseData(req) as MLogin;
		// A reply without an AccountId counts as a failed login: an error game event carrying
		// loginCtrl is pushed and the chain stops here.
		if (li.AccountId == null) {
			GameEvent ge = LuaUtil.createGameEvent("Game.playerInfo.error");
			LuaUtil.setGameEventParam(ge, "loginCtrl", loginCtrl);
			EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject );
			UIManager.waiting.hide();
		
		} else {
			// The saved values come from the fields set by the last onClick, so a second click
			// before this reply changes what is stored.
			PlayerPrefs.SetString("account",account);
			PlayerPrefs.SetString("password",password);
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables,"Token", li.Token);
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables,"AccountId",li.AccountId);
			GameDataStatistics.setAccountId(li.AccountId);
			GameDataStatistics.setAccountName(account);
			GameDataStatistics.setGameServer(worldId);

			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "world", loginCtrl.chooseWorld);
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "url", loginCtrl.chooseWorld.Url);
			PlayerPrefs.SetString("url" ,loginCtrl.chooseWorld.Url);
			
			HttpRequest req1 = HttpRequest.createInstance(typeof(MEnterGame));
			req1.HandleMessage = new RequestCallback(handleMessage);
			MEnterGame eg = req1.RequestData as MEnterGame;
			string accId = li.AccountId;
			eg.WorldId = worldId;
			eg.AccountId = accId;
			// The waiting indicator is left showing here; handleMessage hides it after the second
			// reply.
			HttpTransport.Instance.post(req1);
		}
	}
	
	private void handleMessage(IRequest req){
		MEnterGame eg = MessageUtil.getResponseData(req) as MEnterGame;
		// Every profile and list from the reply is written into the shared player data before any
		// UI changes.
		K0Util.instance.updatePlayerData(eg.PlayerProfile);
		K0Util.instance.updatePlayerData(eg.CityProfile);
		K0Util.instance.updatePlayerDataList("BuildingList", eg.BuildingList);
		K0Util.instance.updatePlayerDataList("HeroList", eg.HeroList);
		K0Util.instance.updatePlayerDataList("HeroBagList", eg.HeroBagList);
		K0Util.instance.updatePlayerDataList("DungeonList", eg.DungeonList);
		K0Util.instance.updatePlayerDataList("EquipList",eg.EquipList);
		K0Util.instance.updatePlayerDataList("GemList",eg.GemList);
		K0Util.instance.updatePlayerDataList("MedicaList",eg.MedicaList);
		K0Util.instance.updatePlayerDataList("SkyLevelList",eg.SkyLevelList);
		K0Util.instance.updatePlayerDataList("WorldLevelList",eg.WorldLevelList);
		K0Util.instance.updatePlayerData(eg.GlobalProfile);
		K0Util.instance.updatePlayerData(eg.BagProfile);
		K0Util.instance.updatePlayerDataList("PvpShopList",eg.PvpShopList);
		K0Util.instance.updatePlayerDataList("GuildShopList",eg.GuildShopList);
		K0Util.instance.updatePlayerDataList("KingdomShopList",eg.KingdomShopList);
		K0Util.instance.updatePlayerDataList("ActivityShopList",eg.ActivityShopList);
		K0Util.instance.updatePlayerDataList("NormalShopList",eg.NormalShopList);
		K0Util.instance.updatePlayerDataList("EquipChipList",eg.EquipChipList);
		K0Util.instance.updatePlayerDataList("HeroChipList",eg.HeroChipList);
		K0Util.instance.updatePlayerDataList("FriendList", eg.FriendList);
		K0Util.instance.updatePlayerDataList("KingdomList", eg.KingdomTenList);
		K0Util.instance.updatePlayerDataList("PropList",eg.PropList);
		K0Util.instance.updatePlayerData(eg.VipData);
		K0Util.instance.updatePlayerData(eg.ResShop);
		K0Util.instance.updatePlayerData(eg.Friend);
		// 将玩家身上的礼包道具写入字典
		foreach(DProp temp in eg.PropList){
			if(temp.RefId == "prop-1"){
				LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "PropGift", temp);
				break;
			}
		}
		K0Util.instance.updatePlayerData(eg.Kingdom);
		// 将玩家id和名字写入世界字典
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "PlayerId" , eg.PlayerProfile.Id_I);
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "NickName" , eg.PlayerProfile.NickName_K);

		K0Util.instance.checkMessageExtension(eg);
		// The login role is reported through the native layer before the loading screen is shown.
		NativeCaller.submitLoginGameRole ("1");
		loginCtrl.showLoading();
		loginCtrl.hideAll();
		UIManager.waiting.hide();
	}
}
