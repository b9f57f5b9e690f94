/*
 * Shows a gem's icon, name, count, price and description, and picks which action button appears
 * from the "reason" in transData. Start reads the spec and calls Detail. Detail finds the player's
 * owned gem in the shared "GemList" and chooses one of three modes. "choose" shows the confirm
 * button with the selected quantity. "buy" shows the buy button, disabled when the selected shop
 * item is unaffordable. Any other reason shows the slot button. slotGem posts a bag slot request,
 * and handleMessage updates or removes the gem in the shared list before closing the panel.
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
using System.Collections.Generic;
using UnityEngine;


public class UIGemDetailController : UIController {
	
	public UISprite gemIcon;
	public UILabel gemName;
	public UILabel gemNum;
	public UILabel gemPrice;
	public UILabel gemDetailInfo;
	public GameObject buy;
	public GameObject lvUp;
	public GameObject slot;
	public GameObject sure;
	
	/// <summary>
	/// Replaced in Start by the transData dictionary, which must hold "spec" (an IGem) and "reason"
	/// (a string).
	/// </summary>
	public Dictionary<string,object> temp = new Dictionary<string,object>();
	public IGem gemSpec {
		get;
		set;
	}
	
	public DGem gemData {
		get;
		set;
	}

	void Start () {
		initBackground();
		temp = this.transData as Dictionary<string,object>;
		gemSpec = temp["spec"] as IGem;
		Detail(gemSpec);
	}
	
	
	public void close(){
		UIManager.Instance.popUI( 1, true );
	}
	
	public void Detail(IGem gemSpec) {
		JsonData stringInfo = FennoDexApplication.Instance.Config["string"] as JsonData;
		IGem gemInfo = FennoDexApplication.getSpecItem<IGem>(gemSpec.Id);
		List<DGem> gemDataList = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;
		// Takes the first owned gem whose RefId matches the spec id. If none matches, gemData
		// stays unset on a fresh controller and the count label shows "1".
		foreach (DGem d in gemDataList) {
			if(d.RefId == gemSpec.Id) {
				gemData = d;
				break;
			}
		}
		
		gemIcon.spriteName = gemInfo.Icon;
		gemName.text = JsonUtil.getString( stringInfo, "ui.gem.name."+gemInfo.Id );
		if(gemData == null) {
			gemNum.text = "1";
		} else {
			gemNum.text = gemData.GemNum.ToString();
		}
		// Only the first SalePrice entry is shown.
		gemPrice.text = gemInfo.SalePrice[0].ToString();
		gemDetailInfo.text = JsonUtil.getString( stringInfo, "ui.gem.description."+gemInfo.Id );
		
		
		string reason = temp["reason"] as string;
		if(reason.Equals("choose")) {
			// The selected quantity is read from shared variables and unboxed as an int.
			int i = (int)FennoDexApplication.Instance.Variables["selectShopItemNum"];
			gemNum.text = i.ToString();
			buy.SetActive(false);
			lvUp.SetActive(false);
			slot.SetActive(false);
			sure.SetActive(true);
		} else if(reason.Equals("buy")) {
			DPlayerProfile p = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			string selectShopItem = FennoDexApplication.Instance.Variables["selectShopItem"] as string;
			string shopType = FennoDexApplication.Instance.Variables["shopType"] as string;
			// Each shop type compares a different balance with the item's DrawPrice. "normal" uses
			// CurRes[0] against the price scaled by the VIP gold discount and floored. For
			// example, DrawPrice 100 with a factor of 0.8 gives 80, so a balance of 79 disables
			// buy. "activity" uses CurRes[1]. The others use their own profile fields.
			if(shopType.Equals("normal")){
				IShop shopItem = FennoDexApplication.getSpecItem <IShop>(selectShopItem);
				gemNum.text = shopItem.PropNum.ToString();
				if(p.CurRes[0] < Mathf.FloorToInt(shopItem.DrawPrice*VipPrivilegeManager.instance.getVipGoldShopDiscount())){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}else if(shopType.Equals("pvp")){
				IPvpShop shopItem = FennoDexApplication.getSpecItem <IPvpShop>(selectShopItem);
				gemNum.text = shopItem.PropNum.ToString();
				if(p.PvpRes < shopItem.DrawPrice){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}else if(shopType.Equals("guild")){
				IGuildShop shopItem = FennoDexApplication.getSpecItem <IGuildShop>(selectShopItem);
				gemNum.text = shopItem.PropNum.ToString();
				if(p.GuildRes < shopItem.DrawPrice){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}else if(shopType.Equals("kingdom")){
				IKingdomShop shopItem = FennoDexApplication.getSpecItem <IKingdomShop>(selectShopItem);
				gemNum.text = shopItem.PropNum.ToString();
				if(p.KingdomRes < shopItem.DrawPrice){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}else if(shopType.Equals("activity")){
				IActivityShop shopItem = FennoDexApplication.getSpecItem <IActivityShop>(selectShopItem);
				gemNum.text = shopItem.PropNum.ToString();
				if(p.CurRes[1] < shopItem.DrawPrice){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}else if(shopType.Equals("heroSoul")){
				IHeroSoulShop shopItem = FennoDexApplication.getSpecItem <IHeroSoulShop>(selectShopItem);
				gemNum.text = shopItem.PropNum.ToString();
				if(p.HeroRes < shopItem.DrawPrice){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}
			// Buy is shown even when it was disabled above. An unrecognised shopType keeps the
			// owned count and leaves the button enabled.
			buy.SetActive(true);
			lvUp.SetActive(false);
			slot.SetActive(false);
			sure.SetActive(false);
		} else {
			buy.SetActive(false);
			lvUp.SetActive(false);
			slot.SetActive(true);
			sure.SetActive(false);
		}
	} 
	
	public void confirm() {
		UIManager.Instance.popUI( 1, true );
	}
	
	public void slotGem() {
		DBag playerBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		HttpRequest req = HttpRequest.createInstance(typeof(MBagOperation));
		// The handler is attached before posting, so the response reaches handleMessage. That
		// handler also hides the waiting overlay shown below.
		req.HandleMessage = handleMessage;
		MBagOperation message = req.RequestData as MBagOperation;
		message.OpType = MBagOperationConstants.SLOT;
		message.BagId = playerBag.Id_I;
		// Uses gemData, so slotting relies on Detail having found an owned gem.
		message.BagRefId = gemData.RefId;
		message.SlotAwardId = gemData.Id_I;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}
	
	private void handleMessage(IRequest req){
		MBagOperation message = MessageUtil.getResponseData(req) as MBagOperation;
		DGem gem = message.Gem;
		// A returned gem replaces its entry in GemList. A null gem means the stack is gone, so the
		// local entry is removed.
		if(gem != null){
			K0Util.instance.updatePlayerData("GemList", gem);
		}else{
			K0Util.instance.removePlayerData("GemList", gemData);
		}
		UIManager.Instance.popUI( 1, true );
		K0Util.instance.checkMessageExtension(message);
		UIManager.waiting.hide();
	}
}
