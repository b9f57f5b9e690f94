/*
 * Shows a medica's detail popup and lets the player buy it, confirm a choice, or slot it. Start
 * takes a dictionary from transData: its "spec" entry is the IMedica and its "reason" entry picks
 * the button set. Detail then finds the owned DMedica and fills the labels. shopBuy pushes a
 * purchase event. slotMedica posts a bag operation, and handleMessage applies the reply to
 * "MedicaList" before closing the popup.
 */
using System;
using System.Collections.Generic;
using FennoDex.Resource;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Event;
using com.model.thrift.game;
using com.model.bean.game.spec;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using UnityEngine;
using LitJson;

/// <summary>
/// 药剂详细信息
/// </summary>
public class UIMedicaDetailController : UIController
{
	public UISprite medicaIcon;
	public UILabel medicaName;
	public UILabel medicaNum;
	public UILabel medicaPrice;
	public UILabel medicaDetailInfo;

	public GameObject buy;
	public GameObject use;
	public GameObject slot;
	public GameObject sure;

	/// <summary>
	/// Start replaces this with the dictionary passed through transData.
	/// </summary>
	public Dictionary<string, object> temp = new Dictionary<string, object>();

	public DMedica medicaData
	{
		get;
		set;
	}
	public IMedica medicaSpec
	{
		get;
		set;
	}

	/// <summary>
	/// transData must hold a "spec" and a "reason" entry before Start runs.
	/// </summary>
	void Start()
	{
		initBackground();
		temp = transData as Dictionary<string, object>;
		medicaSpec = temp["spec"] as IMedica;
		Detail(medicaSpec);
	}

	public void Detail(IMedica medicaSpec)
	{
		JsonData strs = FennoDexApplication.Instance.Config["string"] as JsonData;
		List<DMedica> medica = FennoDexApplication.Instance.Variables["MedicaList"] as List<DMedica>;
		// medicaData stays null when the player owns none of this medica, and the count label then
		// shows 1.
		foreach (DMedica medicaItem in medica)
		{
			if (medicaItem.RefId == medicaSpec.Id)
			{
				this.medicaData = medicaItem;
				break;
			}
		}

		medicaIcon.spriteName = medicaSpec.Icon;
		medicaName.text = JsonUtil.getString(strs, "ui.medica.name." + medicaSpec.Id);
		if (medicaData != null)
		{
			medicaNum.text = medicaData.MedicaNum.ToString();
		}
		else
		{
			medicaNum.text = "1";
		}
		medicaPrice.text = medicaSpec.SalePrice[0].ToString();
		medicaDetailInfo.text = JsonUtil.getString(strs, "ui.medica.description." + medicaSpec.Id);

		// "choose" shows only the confirm button and the selected shop count. "buy" shows only the
		// buy button. Any other reason leaves the buttons as the prefab set them.
		string reason = temp["reason"] as string;
		if (reason.Equals("choose"))
		{
			int num = (int)FennoDexApplication.Instance.Variables["selectShopItemNum"];
			medicaNum.text = num.ToString();
			buy.SetActive(false);
			use.SetActive(false);
			slot.SetActive(false);
			sure.SetActive(true);
		}
		else if (reason.Equals("buy"))
		{

			DPlayerProfile playerProfileData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			string shopItemId = FennoDexApplication.Instance.Variables["selectShopItem"] as string;
			string shopType = FennoDexApplication.Instance.Variables["shopType"] as string;

			if (shopType.Equals("normal"))
			{
				IShop shopItemSpec = FennoDexApplication.getSpecItem<IShop>(shopItemId);
				medicaNum.text = shopItemSpec.PropNum.ToString();
				// The normal-shop price is DrawPrice times the VIP gold discount, rounded down,
				// and is checked against CurRes[0]. For example, DrawPrice 1000 at a discount of
				// 0.85 costs 850, so 849 gold disables the buy button. Other shop types compare
				// their own currency field against DrawPrice with no discount.
				if (playerProfileData.CurRes[0] < Mathf.FloorToInt(shopItemSpec.DrawPrice * VipPrivilegeManager.instance.getVipGoldShopDiscount()))
				{
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}
			else if (shopType.Equals("pvp"))
			{
				IPvpShop shop = FennoDexApplication.getSpecItem<IPvpShop>(shopItemId);
				medicaNum.text = shop.PropNum.ToString();
				if (playerProfileData.PvpRes < shop.DrawPrice)
				{
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}
			else if (shopType.Equals("guild"))
			{
				IGuildShop shop = FennoDexApplication.getSpecItem<IGuildShop>(shopItemId);
				medicaNum.text = shop.PropNum.ToString();
				if (playerProfileData.GuildRes < shop.DrawPrice)
				{
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}
			else if (shopType.Equals("kingdom"))
			{
				IKingdomShop shop = FennoDexApplication.getSpecItem<IKingdomShop>(shopItemId);
				medicaNum.text = shop.PropNum.ToString();
				if (playerProfileData.KingdomRes < shop.DrawPrice)
				{
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}
			else if (shopType.Equals("activity"))
			{
				IActivityShop shop = FennoDexApplication.getSpecItem<IActivityShop>(shopItemId);
				medicaNum.text = shop.PropNum.ToString();
				if (playerProfileData.CurRes[1] < shop.DrawPrice)
				{
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}
			else if (shopType.Equals("heroSoul"))
			{
				IHeroSoulShop shop = FennoDexApplication.getSpecItem<IHeroSoulShop>(shopItemId);
				medicaNum.text = shop.PropNum.ToString();
				if (playerProfileData.HeroRes < shop.DrawPrice)
				{
					buy.GetComponent<UIButton>().isEnabled = false;
				}
			}

			buy.SetActive(true);
			use.SetActive(false);
			slot.SetActive(false);
			sure.SetActive(false);
		}
	}

	/// <summary>
	/// Only pushes Game.BuyEquip with the spec id; the purchase is handled by listeners of that
	/// event.
	/// </summary>
	public void shopBuy()
	{
		DCity dCity = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        
		GameEvent gameEvent = LuaUtil.createGameEvent("Game.BuyEquip");
		gameEvent.Param.Add("awardId", medicaSpec.Id);
		EventManager.Instance.pushEvent(gameEvent, this.gameObject);
	}

	public void confirm()
	{
		UIManager.Instance.popUI(1, true);
	}
	/// <summary>
	/// Needs medicaData from Detail, so it works only for owned medica. The waiting indicator is
	/// shown after posting and hidden in handleMessage.
	/// </summary>
	public void slotMedica()
	{
		DBag dBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		HttpRequest req = HttpRequest.createInstance(typeof(MBagOperation));
		req.HandleMessage = handleMessage;

		MBagOperation mEquipOperation = req.RequestData as MBagOperation;
		mEquipOperation.OpType = MBagOperationConstants.SLOT;
		mEquipOperation.BagId = dBag.Id_I;
		mEquipOperation.BagRefId = medicaData.RefId;
		mEquipOperation.SlotAwardId = medicaData.Id_I;

		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}

	/// <summary>
	/// A returned Medica updates the list entry, and a null one removes the local entry. The popup
	/// is closed before message extensions are checked and the waiting indicator is hidden.
	/// </summary>
	private void handleMessage(IRequest req)
	{
		MBagOperation mBagOperation = MessageUtil.getResponseData(req) as MBagOperation;
		DMedica medica = mBagOperation.Medica;
		if (medica != null)
		{
			K0Util.instance.updatePlayerData("MedicaList", medica);
		}
		else
		{
			K0Util.instance.removePlayerData("MedicaList", medicaData);
		}
		UIManager.Instance.popUI(1, true);
        
		K0Util.instance.checkMessageExtension(mBagOperation);

		UIManager.waiting.hide();
	}
}
