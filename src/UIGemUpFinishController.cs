/*
 * Shows the result of a gem upgrade. It displays the new gem's sprite and a summary line, plus
 * before and after counts for both the consumed gem and the produced gem. init expects a
 * Dictionary<string,DGem> with the keys oldGemData1, oldGemData2, newGemData1 and newGemData2. In
 * each pair, the first entry is the state before the upgrade and the second is the state after.
 * Icons and names come from specs looked up by the pre-upgrade entries' RefId.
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
using System.Collections.Generic;
using UnityEngine;


public class UIGemUpFinishController : UIController {
	
	public UISprite newGemSprite;
	public UILabel newGemLabel;
	
	public UISprite oldGemIcon;
	public UILabel oldGemName;
	public UILabel oldGemNum1;
	public UILabel oldGemNum2;
	
	public UISprite newGemIcon;
	public UILabel newGemName;
	public UILabel newGemNum1;
	public UILabel newGemNum2;
	
	private DGem oldGemData1;
	private DGem oldGemData2;
	private DGem newGemData1;
	private DGem newGemData2;
	
	private IGem oldGemInfo;
	private IGem newGemInfo;
	
	
	public override void init(object param){
		Dictionary<string,DGem> gemParam = param as Dictionary<string,DGem>;
		oldGemData1 = gemParam["oldGemData1"];
		oldGemData2 = gemParam["oldGemData2"];
		newGemData1 = gemParam["newGemData1"];
		newGemData2 = gemParam["newGemData2"];
		
		oldGemInfo = FennoDexApplication.getSpecItem<IGem>(oldGemData1.RefId);
		// newGemData1 may be a fresh DGem that carries only RefId when the player owned none of
		// the new gem. That is enough for this spec lookup.
		newGemInfo = FennoDexApplication.getSpecItem<IGem>(newGemData1.RefId);
		JsonData stringInfo = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		
		newGemSprite.spriteName = newGemInfo.Icon;
		string newGemName = JsonUtil.getString( stringInfo, "ui.gem.name."+newGemInfo.Id );
		newGemLabel.text = JsonUtil.getString( null, newGemLabel.text ,newGemData2.GemNum, newGemName);
		
		
		oldGemIcon.spriteName = oldGemInfo.Icon;
		oldGemName.text = JsonUtil.getString( stringInfo, "ui.gem.name."+oldGemInfo.Id );
		oldGemNum1.text = oldGemData1.GemNum.ToString();
		oldGemNum2.text = oldGemData2.GemNum.ToString();
		
		newGemIcon.spriteName = newGemInfo.Icon;
		// The "this." qualifier is needed because the local string newGemName hides the label
		// field of the same name.
		this.newGemName.text = newGemName;
		newGemNum1.text = newGemData1.GemNum.ToString();
		newGemNum2.text = newGemData2.GemNum.ToString();
	}

	public void closeUI(){
		UIManager.Instance.popUI( 3, true );
	}
}
