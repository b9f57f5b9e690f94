/*
 * Fills a gem icon with its owned count, localized name and sprite. The count comes from the DGem,
 * while the name and sprite come from the spec. The name is looked up under "ui.gem.name."
 * followed by the spec id. Start only builds the background.
 */
using com.message.thrift.city;
using com.model.bean;
using com.model.bean.game.spec;
using com.model.thrift;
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
using System.Collections.Generic;
using UnityEngine;


public class UIGemIconController : UIController {
	public UISprite GemIcon;
	public UILabel gemName;
	public UILabel num;

	public DGem gemData {
		get;
		set;
	}
	
	void  Start () {
		initBackground();
	}
	
	public void setInfo(DGem gemData, IGem gemSpec){
		this.gemData = gemData;
		int type = gemSpec.Type;
		List<DGem> gemDataList = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;
		JsonData stringInfo = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		num.text = gemData.GemNum.ToString();
		gemName.text = JsonUtil.getString( stringInfo, "ui.gem.name."+gemSpec.Id);
		GemIcon.spriteName = gemSpec.Icon;
	}

}
