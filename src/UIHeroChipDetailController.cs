/*
 * Shows a hero chip's head, name, count, quality frame and description, and picks the action
 * buttons from the "reason" in transData. Start reads the IHero spec and calls Detail. Detail
 * finds the player's matching chip in the shared "HeroChipList" and picks a mode. "choose" shows
 * the confirm button with the selected quantity. "buy" shows the buy button, disabled when the
 * selected shop item is unaffordable. Any other reason shows the get and slot buttons. shopBuy
 * pushes one of two events depending on the sign of CurRes[1].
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


public class UIHeroChipDetailController : UIController {
	
	public UILabel heroChipName;
	public UILabel heroChipNum;
	public UILabel heroChipPrice;
	public UILabel heroChipDetailInfo;
	public UISprite qulity;
	public GameObject buy;
	public GameObject get;
	public GameObject slot;
	public GameObject sure;
	public UITexture headTex;
	
	/// <summary>
	/// Replaced in Start by the transData dictionary, which must hold "spec" (an IHero) and
	/// "reason" (a string).
	/// </summary>
	public Dictionary<string,object> temp = new Dictionary<string,object>();
	public IHero heroChipSpec {
		get;
		set;
	}
	
	public DChip heroChipData {
		get;
		set;
	}

	// Use this for initialization
	void  Start () {
		initBackground();
		temp = this.transData as Dictionary<string,object>;
		heroChipSpec = temp["spec"] as IHero;
		Detail(heroChipSpec);
	}
	
	
	public void close(){
		UIManager.Instance.popUI( 1, true );
	}
	
	public void Detail(IHero heroChipSpec) {
		JsonData stringInfo = FennoDexApplication.Instance.Config["string"] as JsonData;
		IHero heroChipInfo = FennoDexApplication.getSpecItem<IHero>(heroChipSpec.Id);
		List<DChip> heroChipDataList = FennoDexApplication.Instance.Variables["HeroChipList"] as List<DChip>;
		
		// Takes the first owned chip whose RefId matches the spec id. If none matches, the count
		// label shows "1".
		foreach (DChip d in heroChipDataList) {
			if(d.RefId == heroChipSpec.Id) {
				heroChipData = d;
				break;
			}
		}
		headTex.mainTexture = UIHeroController.generateHeroHeadTexture( heroChipInfo, true, UIRoleController.CS_HERO_HEAD );
		heroChipName.text = JsonUtil.getString( stringInfo, "ui.hero.name."+heroChipInfo.Id );
		if(heroChipData == null) {
			heroChipNum.text = "1";
		} else {
			heroChipNum.text = heroChipData.ChipNum.ToString();
		}
		// The price label is left empty for chips.
		heroChipPrice.text = string.Empty;
		heroChipDetailInfo.text = JsonUtil.getString( stringInfo, "ui.heroChip.discription."+heroChipInfo.Id );
		// The quality frame sprite is "pinzhik" followed by the quality number, so quality 3 gives
		// "pinzhik3".
		qulity.spriteName = "pinzhik"+heroChipInfo.Quality;
		
		string reason = temp["reason"] as string;
		if(reason.Equals("choose")) {
			int i = (int)FennoDexApplication.Instance.Variables["selectShopItemNum"];
			heroChipNum.text = i.ToString();
			buy.SetActive(false);
			get.SetActive(false);
			slot.SetActive(false);
			sure.SetActive(true);
		} else if(reason.Equals("buy")) {
			DPlayerProfile p = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			string selectShopItem = FennoDexApplication.Instance.Variables["selectShopItem"] as string;
			string shopType = FennoDexApplication.Instance.Variables["shopType"] as string;
			// Affordability works as in the gem detail panel. "normal" compares CurRes[0] with
			// DrawPrice times the VIP gold discount, floored. "activity" uses CurRes[1]. pvp,
			// guild, kingdom and heroSoul each use their own balance field.
			if(shopType.Equals("normal")){
				IShop shopItem = FennoDexApplication.getSpecItem <IShop>(selectShopItem);
				heroChipNum.text = shopItem.PropNum.ToString();
				if(p.CurRes[0] < Mathf.FloorToInt(shopItem.DrawPrice*VipPrivilegeManager.instance.getVipGoldShopDiscount())){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}else if(shopType.Equals("pvp")){
				IPvpShop shopItem = FennoDexApplication.getSpecItem <IPvpShop>(selectShopItem);
				heroChipNum.text = shopItem.PropNum.ToString();
				if(p.PvpRes < shopItem.DrawPrice){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}else if(shopType.Equals("guild")){
				IGuildShop shopItem = FennoDexApplication.getSpecItem <IGuildShop>(selectShopItem);
				heroChipNum.text = shopItem.PropNum.ToString();
				if(p.GuildRes < shopItem.DrawPrice){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}else if(shopType.Equals("kingdom")){
				IKingdomShop shopItem = FennoDexApplication.getSpecItem <IKingdomShop>(selectShopItem);
				heroChipNum.text = shopItem.PropNum.ToString();
				if(p.KingdomRes < shopItem.DrawPrice){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}else if(shopType.Equals("activity")){
				IActivityShop shopItem = FennoDexApplication.getSpecItem <IActivityShop>(selectShopItem);
				heroChipNum.text = shopItem.PropNum.ToString();
				if(p.CurRes[1] < shopItem.DrawPrice){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}else if(shopType.Equals("heroSoul")){
				IHeroSoulShop shopItem = FennoDexApplication.getSpecItem <IHeroSoulShop>(selectShopItem);
				heroChipNum.text = shopItem.PropNum.ToString();
				if(p.HeroRes < shopItem.DrawPrice){
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}
			// Buy becomes visible whether or not it was disabled above. An unknown shopType leaves
			// it enabled.
			buy.SetActive(true);
			get.SetActive(false);
			slot.SetActive(false);
			sure.SetActive(false);
		} else {
			buy.SetActive(false);
			get.SetActive(true);
			slot.SetActive(true);
			sure.SetActive(false);
		}
	} 
	
	public void shopBuy(){
		DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
		DPlayerProfile account = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
	
		// A CurRes[1] of zero or more pushes "Game.BuyEquip" with this chip's spec id. Only a
		// negative value takes the "Game.BuyField" path, which goes through pushEventAndExcute
		// instead of pushEvent.
		if(account.CurRes[1]>=0){
			GameEvent evt = LuaUtil.createGameEvent("Game.BuyEquip");
			evt.Param.Add("awardId",heroChipSpec.Id);
			EventManager.Instance.pushEvent(evt, gameObject);	
		}else{
			GameEvent evt = LuaUtil.createGameEvent("Game.BuyField");
			EventManager.Instance.pushEventAndExcute(evt, gameObject);
		}
	}
	
	public void confirm() {
		UIManager.Instance.popUI( 1, true );
	}
}
