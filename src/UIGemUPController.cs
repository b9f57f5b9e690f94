/*
 * Lets the player choose how many upgrades of one gem to buy, then posts the upgrade. init fills
 * both icons and the cost of a single upgrade, and computes how many upgrades the owned gems
 * allow. increaseGemNum and decreaseGemNum rescale the gem and gold costs and enable the button
 * only while enough gems are owned. upgradeGem checks gold and posts the request.
 * handleHttpMessage updates shared player data and, when a new gem comes back, opens the result
 * popup with before and after data.
 */
using com.message.thrift.city;
using com.model.bean;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Lua;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIGemUPController : UIController {
	
	public UISprite gemIcon1;
	public UISprite gemIcon2;
	public UILabel needGemNum;
	public UILabel ownGemNum;
	public UILabel upgradeNum;
	public UILabel price;
	public UILabel title;
	public UIButton button;
	
	private DGem gemData;
	private IGem gemInfo;
	private IGem upgradeGemInfo;
	/// <summary>
	/// This uses integer division: 7 owned gems with UpgradeNeeds 3 allow 2 upgrades. Zero starts
	/// the button disabled.
	/// </summary>
	private int maxGemNum;
	/// <summary>
	/// Counts upgrades, not gems. It starts at 1, and decreaseGemNum never lets it drop below 1.
	/// </summary>
	private int gemNum = 1;
	
	public override void init(object param){
		
		JsonData stringInfo = FennoDexApplication.Instance.Config["string"] as JsonData;
		gemData = param as DGem;
		gemInfo = FennoDexApplication.getSpecItem<IGem>(gemData.RefId);
		upgradeGemInfo = FennoDexApplication.getSpecItem<IGem>(gemInfo.UpgradeId);

		
		gemIcon1.spriteName = gemInfo.Icon;
		gemIcon2.spriteName = upgradeGemInfo.Icon;
		needGemNum.text = gemInfo.UpgradeNeeds.ToString();
		ownGemNum.text = gemData.GemNum.ToString();
		upgradeNum.text = gemNum.ToString();
		price.text = gemInfo.UpgradePrice[0].ToString();
		
		string gemName = JsonUtil.getString( stringInfo, "ui.gem.name."+gemInfo.Id );
		string upgradeGemName = JsonUtil.getString( stringInfo, "ui.gem.name."+upgradeGemInfo.Id );
		title.text = JsonUtil.getString( null, title.text ,gemInfo.UpgradeNeeds,gemName,upgradeGemName );
		
		maxGemNum = gemData.GemNum / gemInfo.UpgradeNeeds;
		if(maxGemNum <= 0) {
			button.isEnabled = false;
		}
		
	}
	
	public void increaseGemNum() {
		// There is no upper limit on the count itself. Take UpgradeNeeds 3 and price 50 with
		// gemNum at 3: that needs 9 gems and costs 150 gold, so with 7 owned the button turns off.
		gemNum++;
		upgradeNum.text = gemNum.ToString();
		int needGem = gemInfo.UpgradeNeeds*gemNum;
		int p = gemInfo.UpgradePrice[0]*gemNum;
		needGemNum.text = needGem.ToString();
		price.text = p.ToString();
		if(needGem > gemData.GemNum) {
			button.isEnabled = false;
		} else {
			button.isEnabled = true;
		}
	}
	
	public void decreaseGemNum() {
		gemNum--;
		if(gemNum < 1) {
			gemNum = 1;
		}
		upgradeNum.text = gemNum.ToString();
		int needGem = gemInfo.UpgradeNeeds*gemNum;
		int p = gemInfo.UpgradePrice[0]*gemNum;
		needGemNum.text = needGem.ToString();
		price.text = p.ToString();
		if(needGem > gemData.GemNum) {
			button.isEnabled = false;
		} else {
			button.isEnabled = true;
		}
	}
	
	public void upgradeGem() { 	
		DPlayerProfile p = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		// Only gold is checked here, as total price against CurRes[0]. Gem sufficiency is enforced
		// only through the button state.
		if(gemInfo.UpgradePrice[0]*gemNum > p.CurRes[0]) {
			UIManager.Instance.popErrorDlg("ui.confirmDlg.error.gold is not enough");
			return;
		}
		DBag playerBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		HttpRequest req = HttpRequest.createInstance(typeof(MGemOperation));
		req.HandleMessage = handleHttpMessage;
		MGemOperation message = req.RequestData as MGemOperation;
		message.OpType = MGemOperationConstants.UPGRADE_GEM;
		message.BagId = playerBag.Id_I;
		message.GemId = gemData.Id_I;
		// The server receives the number of upgrades, not the number of gems consumed.
		message.GemNum = gemNum;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}
	
	private void handleHttpMessage(IRequest req) {
		MGemOperation message = MessageUtil.getResponseData(req) as MGemOperation;
		if(message.ResBag != null){
			K0Util.instance.updatePlayerData(message.ResBag);
		}
		
		if(message.ResPlayer != null){
			K0Util.instance.updatePlayerData(message.ResPlayer);
			UIMainController.Instance.updateRes();
		}
		
		// These keys are read by the finish popup. oldGemData1 is the source gem as held before
		// the request, and oldGemData2 is the server's updated source gem.
		Dictionary<string,DGem> param = new Dictionary<string, DGem>();
		param.Add("oldGemData1", gemData);
		
		if(message.ResOldGem != null) {
			param.Add("oldGemData2", message.ResOldGem);
			K0Util.instance.updatePlayerData("GemList", message.ResOldGem);
			
		}
		
		if(message.ResNewGem != null){
			// The local entry is captured before updatePlayerData, so newGemData1 holds the
			// pre-upgrade target gem. If the player had none, it is a fresh DGem with only RefId
			// set. newGemData2 is the server's result.
			IList gemList  = FennoDexApplication.Instance.Variables["GemList"] as IList;
			DGem newGem = new DGem();
			newGem.RefId = message.ResNewGem.RefId;
			foreach(DGem iter in gemList){
				if(iter.RefId.Equals(message.ResNewGem.RefId)){
					newGem = iter;
					break;
				}
			}
			param.Add("newGemData1", newGem);
			param.Add("newGemData2", message.ResNewGem);
			K0Util.instance.updatePlayerData("GemList", message.ResNewGem);
			
			// The result popup opens only when a new gem is returned; otherwise only the player
			// data is refreshed.
			GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");       
			evt.Param.Add("uiName","UIGemUP-OK");
			evt.Param.Add("bundleName","Global");
			evt.Param.Add("param",param);
			EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
		}
		
		UIManager.waiting.hide();
	}
}
