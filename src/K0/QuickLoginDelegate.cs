/*
 * Logs in with credentials saved in PlayerPrefs, registering first when none are saved, then
 * enters the game and loads the full player state. onClick picks the route and records it in
 * state. handleHttpMessage serves both register and login replies: a register reply triggers a
 * login, and a login reply triggers MEnterGame. handleMessage copies the MEnterGame reply into
 * shared player data and then switches the login screen to loading. worldId and channelId are read
 * in onClick and reused by every later request in the chain, so onClick must start it.
 */
using System;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;
using com.message.thrift.login;

using K0.Native;
namespace K0{
/// <summary>
/// 快速登录
/// </summary>
public class QuickLoginDelegate:UIDelegate
{


	/// <summary>
	/// Either "reg" or "log". It tells handleHttpMessage which kind of reply has arrived, since
	/// both requests share that handler, so it must be set before each post.
	/// </summary>
	private string state;
	/// <summary>
	/// Stays "none" unless Variables holds a "ChannelId". Only login requests carry it; the
	/// registration request does not.
	/// </summary>
	private string channelId="none";//渠道信息
	private string worldId;
	public LoginController loginCtrl;
	

	public void onClick(GameObject obj) {
		// Read without a presence check, unlike ChannelId below, so "WorldId" has to be placed in
		// Variables as a string before this button is used.
		worldId = (string)FennoDexApplication.Instance.Variables["WorldId"];
		
		string account=PlayerPrefs.GetString("account");
		string password=PlayerPrefs.GetString("password");

		if(FennoDexApplication.Instance.Variables.ContainsKey("ChannelId"))
		{
		    	channelId= (string)FennoDexApplication.Instance.Variables["ChannelId"];
	    }
		
		// Unity's PlayerPrefs.GetString returns an empty string for a missing key, so an empty
		// account marks a device with no saved login. The device id then serves as both account
		// and password.
		if(account==null || account.Equals(String.Empty)){//第一次游戏
			account=PlayerPrefs.GetString ("DeviceId");
			password=PlayerPrefs.GetString ("DeviceId");	
			state="reg";//注册
			 HttpRequest RQ = HttpRequest.createInstance(typeof(MRegister));
			 RQ.HandleMessage = new RequestCallback(handleHttpMessage);
			 var operation = RQ.RequestData as MRegister;
			 operation.Account = account;
			 operation.Password = password;
			 operation.WorldId = worldId;
			 HttpTransport.Instance.post(RQ);
			 // The waiting overlay is hidden only at the end of handleMessage, after registration,
			 // login and game entry have all replied. The direct login path does not show it.
			 UIManager.waiting.show();
		}else{
			state="log";
			HttpRequest RQ = HttpRequest.createInstance(typeof(MLogin));
			RQ.HandleMessage = new RequestCallback(handleHttpMessage);
			 var operation = RQ.RequestData as MLogin;
			 operation.OpType = MLoginConstants.LOGIN;
			 operation.ChannelId = channelId;
			 operation.Account = account;
			 operation.Password = password;
			 operation.WorldId = worldId;

			 HttpTransport.Instance.post(RQ);	
		}
		
		
		
	
		
		
	}

	
	private void handleHttpMessage(IRequest req)
	{
		// The payload of a register reply is not read. The device id is saved as account and
		// password, so later launches take the login path, and then the same login request as in
		// onClick is posted.
		if(state.Equals("reg")){
			string account=PlayerPrefs.GetString ("DeviceId");
			string password=PlayerPrefs.GetString ("DeviceId");
			PlayerPrefs.SetString("account",account);
			PlayerPrefs.SetString("password",password);

			// Switched before posting, so the login reply, which returns to this same handler,
			// takes the else branch.
			state="log";
			HttpRequest RQ = HttpRequest.createInstance(typeof(MLogin));
			RQ.HandleMessage = new RequestCallback(handleHttpMessage);
			 var operation = RQ.RequestData as MLogin;
			 operation.OpType = MLoginConstants.LOGIN;
			 operation.ChannelId = channelId;
			 operation.Account = account;
			 operation.Password = password;
			 operation.WorldId = worldId;
			 HttpTransport.Instance.post(RQ);	
		}else{
			
			var resp = MessageUtil.getResponseData(req) as MLogin;
			// Token and AccountId go into Variables for use elsewhere, and the account id is also
			// reported to GameDataStatistics.
			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "Token", resp.Token);
			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "AccountId", resp.AccountId);

			GameDataStatistics.setAccountId( resp.AccountId );
			// The reported account name is always the device id, whichever account was used to log
			// in.
			GameDataStatistics.setAccountName( PlayerPrefs.GetString ("DeviceId") );
			GameDataStatistics.setGameServer( worldId );

			
			
			// This reply is routed to handleMessage rather than back here, which ends the chain.
			HttpRequest RQ = HttpRequest.createInstance(typeof(MEnterGame));
			RQ.HandleMessage = new RequestCallback(handleMessage);
			 var operation = RQ.RequestData as MEnterGame;
			 string accountId=resp.AccountId;
			
			 operation.WorldId = worldId;
			 operation.AccountId = accountId;
			 HttpTransport.Instance.post(RQ);	
		}
		
	}
	
	private void handleMessage(IRequest req)
	{
		
		var resp = MessageUtil.getResponseData(req) as MEnterGame;
			
		// Single profiles go through updatePlayerData; lists are stored under the named keys.
		K0Util.instance.updatePlayerData(resp.PlayerProfile); 
		K0Util.instance.updatePlayerData(resp.CityProfile); 
		K0Util.instance.updatePlayerDataList("BuildingList",resp.BuildingList);
		K0Util.instance.updatePlayerDataList("HeroList",resp.HeroList); 
		K0Util.instance.updatePlayerDataList("HeroBagList",resp.HeroBagList); 
		K0Util.instance.updatePlayerDataList("DungeonList",resp.DungeonList); 
		K0Util.instance.updatePlayerDataList("EquipList",resp.EquipList); 
		K0Util.instance.updatePlayerDataList("GemList",resp.GemList); 
		K0Util.instance.updatePlayerDataList("MedicaList",resp.MedicaList); 
		K0Util.instance.updatePlayerDataList("SkyLevelList",resp.SkyLevelList); 
		K0Util.instance.updatePlayerDataList("WorldLevelList",resp.WorldLevelList); 
		K0Util.instance.updatePlayerData(resp.GlobalProfile);
		K0Util.instance.updatePlayerData(resp.BagProfile); 
		K0Util.instance.updatePlayerDataList("EquipChipList",resp.EquipChipList);
		K0Util.instance.updatePlayerDataList("HeroChipList",resp.HeroChipList); 
		K0Util.instance.updatePlayerDataList("FriendList",resp.FriendList); 
		// The reply's KingdomTenList field is stored under the key "KingdomList".
		K0Util.instance.updatePlayerDataList("KingdomList",resp.KingdomTenList); 
		K0Util.instance.updatePlayerDataList("PropList",resp.PropList);
		K0Util.instance.updatePlayerDataList("PvpShopList",resp.PvpShopList); 
		K0Util.instance.updatePlayerDataList("GuildShopList",resp.GuildShopList);
		K0Util.instance.updatePlayerDataList("KingdomShopList",resp.KingdomShopList); 
		K0Util.instance.updatePlayerDataList("ActivityShopList",resp.ActivityShopList);
		K0Util.instance.updatePlayerDataList("NormalShopList",resp.NormalShopList);

		K0Util.instance.updatePlayerData(resp.VipData); 
		K0Util.instance.updatePlayerData(resp.ResShop);
		K0Util.instance.updatePlayerData(resp.Friend);
		
		//领取金币单列出来
		foreach(DProp prop in resp.PropList){
			if(prop.RefId=="prop-1"){
				LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "PropGift",prop);
				break;
			}
		}
		
		
		K0Util.instance.updatePlayerData(resp.Kingdom);
		
		// The player id and nickname are copied from the profile into Variables so other code can
		// read them directly.
		LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "PlayerId", resp.PlayerProfile.Id_I);
		LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "NickName", resp.PlayerProfile.NickName_K);
	

		
		//检查全局广播
		K0Util.instance.checkMessageExtension(resp);
		

		// The screen switches only after all data is stored, so the loading view starts with the
		// full player state.
		loginCtrl.hideAll();
		loginCtrl.showLoading();
		UIManager.waiting.hide();
		
	}
	

	
}
}
