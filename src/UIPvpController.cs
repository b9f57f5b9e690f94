/*
 * Runs the PVP main panel. A lazily created singleton shows rank, name, guild, fighting capacity,
 * remaining challenges and PVP currency read from shared Variables. It lets the player open the
 * PVP shop or buy more challenges. A purchase goes through buyNum, a confirm dialog, buy and then
 * handleHttpMessage, which writes the returned arena back into "selfArena".
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Controller;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.Network;
using LitJson;
using System.Collections.Generic;
using com.message.thrift.city;
using com.model.bean.game.spec;


public class UIPvpController : UIController {

	public UILabel rank;
	public UILabel fighting;
	public UILabel name;
	public UILabel guild;
	public UILabel challentNum;
	public UILabel fight;
	public UILabel pvpRes;
	public UILabel pvpSeason;
	
	private PvpController pvpCtrl;
	
	private static UIPvpController _instance = null;
	/// <summary>
	/// The first access loads UIPvpScene.prefab from the "PvpScene" bundle, parents it under
	/// uiMainAttach and caches its controller. Later accesses return the cached controller.
	/// </summary>
	public static UIPvpController Instance{
		get{
			if(_instance == null) {
				Transform attach = UIManager.Instance.uiMainAttach;
				
				Object obj = ResourceManager.Instance.loadFromBundle("PvpScene", "UIPvpScene.prefab");
				GameObject go = (GameObject)GameObject.Instantiate(obj);
				LuaUtil.initGameObject(go, attach, "UIPvpScene");
				_instance = go.GetComponent<UIPvpController>();
			}
			return _instance;
		}
	}

	void Start () {
		DArena arena = FennoDexApplication.Instance.Variables["selfArena"] as DArena;
		DPlayerProfile profile =FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		List<DArena> rankList = FennoDexApplication.Instance.Variables["RandEnemyList"] as List<DArena>;
		// A Ranking_K of 0 is shown as "--" rather than as a number.
		if(arena.Ranking_K == 0){
			rank.text = "--";
		}else{
			rank.text = arena.Ranking_K.ToString();
		}
		name.text = profile.NickName_K; 
		guild.text = profile.GuildId;
		fight.text = arena.FightingCapacity.ToString();
		challentNum.text = arena.ChallentNum.ToString();
		pvpRes.text = profile.PvpRes.ToString();
		JsonData jd = FennoDexApplication.Instance.Config["string"]as JsonData;
		pvpSeason.text = JsonUtil.getString(jd,"ui.Pvp.pvpseason1");
	}

	public void exchange(){
		// The shop event is pushed from the object stored as "PvpSceneRoot", not from this panel.
		GameObject uiRoot = FennoDexApplication.Instance.Variables["PvpSceneRoot"] as GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIShop-2");
		evt.Param.Add("bundleName", "Global");
		evt.Param.Add("param", "Pvp");
		EventManager.Instance.pushEvent (evt, uiRoot);
		 
	}

	public override void init(object param){
	}

	public void buyNum(){
		// The dialog opens only when the VIP check allows it. Its text receives the used buy count
		// and the allowed count from the VIP level's spec, and confirming calls buy.
		if(VipPrivilegeManager.instance.getVipPvpTimesReset ()){
			DVip vipInfo = FennoDexApplication.Instance.Variables["DVip"] as DVip;
			IVip item = FennoDexApplication.getSpecItem<IVip>(vipInfo.VipLevel.ToString());
			object[] param = {vipInfo.ArenaBuyTimes,item.ArenaBuyTimes};
			IConstant constant = FennoDexApplication.getSpecItem<IConstant>("constant-7");
			int diamond = (int)constant.Value;
			UIManager.Instance.popConfirmDlg("ui.Pvp.isbuy",param,buy,null,"CommonConfirm-2");
		}
	}

	private void buy(){
		HttpRequest request = HttpRequest.createInstance(typeof(MVipOperation));
		request.HandleMessage = handleHttpMessage;
		MVipOperation reqData = request.RequestData as MVipOperation;
		reqData.OpType = MVipOperationConstants.BUY_ARENA;
		
		HttpTransport.Instance.post(request);
		// The waiting indicator stays up until handleHttpMessage hides it.
		UIManager.waiting.show();
	}

	private void handleHttpMessage(IRequest req){
		MVipOperation receiveData = MessageUtil.getResponseData(req) as MVipOperation;
		// Only a response that carries an arena updates the challenge label, VIP data, profile and
		// "selfArena". The waiting indicator is hidden in both cases.
		if(receiveData.ResArena!= null){
			challentNum.text = receiveData.ResArena.ChallentNum.ToString();
			K0Util.instance.updatePlayerData(receiveData.ResVipData);
			K0Util.instance.updatePlayerData(receiveData.ResPlayerProfile);
			FennoDexApplication.Instance.Variables["selfArena"] = receiveData.ResArena;
		}
		K0Util.instance.checkMessageExtension (receiveData);
		UIManager.waiting.hide();
	}
	
}
