/*
 * Detail popup for an equipment chip: Start reads a dictionary from transData whose "spec" entry
 * is the IEquip to show and whose "reason" entry picks the button set. Detail fills the icon,
 * name, count, price and description from the spec, the shared "EquipChipList" and the "string"
 * config. For "buy" it reads the selected shop item and shop type from shared variables to show
 * the stack size, and disables the buy button when the matching currency is short. shopBuy and
 * confirm are button handlers, and close and confirm both pop one UI level.
 */
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Util;
using LitJson;
using FennoDex.Application;
using com.model.thrift.game;
using System.Collections.Generic;
using FennoDex.UI;
using FennoDex.Event;

public class UIEquipChipDetailController :UIController {
	public UISprite gemIcon;
	public UILabel gemName;
	public UILabel gemNum;
	public UILabel gemPrice;
	public UILabel gemDetailInfo;

	public GameObject buy;
	public GameObject get;
	public GameObject slot;
	public GameObject sure;

	public IEquip gemSpec{ get; set; }

	public DChip gemData{ get; set; }

	/// <summary>
	/// Start replaces this with the dictionary passed in transData, which must hold "spec" and
	/// "reason".
	/// </summary>
	public Dictionary<string, object> temp=new Dictionary<string, object>();

	// Use this for initialization
	void Start () {
		this.initBackground ();
		this.temp = this.transData as Dictionary<string, object>;
		//碎片
		this.gemSpec = this.temp["spec"] as IEquip;
		//碎片 详细信息查看
		this.Detail (this.gemSpec);
	}

	public void close()
	{
		UIManager.Instance.popUI (1, true);
	}
	//碎片详细信息
	public void Detail(IEquip gemSpec)
	{
		JsonData stringConfig = FennoDexApplication.Instance.Config["string"] as JsonData;

		IEquip equipChip = FennoDexApplication.getSpecItem<IEquip>(gemSpec.Id);

		//碎片
		List<DChip> list = FennoDexApplication.Instance.Variables ["EquipChipList"] as List<DChip>;

		// Takes the first owned chip whose RefId equals the spec Id; if none is found, gemData
		// stays null and the count shows "1".
		foreach(DChip dchip in list)
		{
			if (dchip.RefId == gemSpec.Id)
			{
				this.gemData = dchip;
				break;
			}
		}

		this.gemIcon.spriteName = equipChip.Icon;
		this.gemName.text = JsonUtil.getString(stringConfig,"ui.gem.name."+equipChip.Id);
		if (this.gemData == null)
		{
			this.gemNum.text = "1";
		}else
		{
			this.gemNum.text = this.gemData.ChipNum.ToString();
		}
		//价格
		this.gemPrice.text = equipChip.EquipPrice[0].ToString();
		this.gemDetailInfo.text = JsonUtil.getString(stringConfig,"ui.gem.description."+equipChip.Id);
		//来自于哪儿
		string sourceFrom = this.temp["reason"] as string;
		//碎片信息
		if (sourceFrom.Equals("choose"))
		{  //选择界面过来的
			int num = (int)FennoDexApplication.Instance.Variables["selectShopItemNum"];

			this.gemNum.text = num.ToString();
			this.buy.SetActive(false);
			this.get.SetActive(false);
			this.slot.SetActive(false);
			this.sure.SetActive(true);
		}else if (sourceFrom.Equals("buy"))
		{
			DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			string chipId = FennoDexApplication.Instance.Variables["selectShopItem"] as string;
			string shopType = FennoDexApplication.Instance.Variables["shopType"] as string;
			if(shopType.Equals("normal"))
			{
				// Each shop type has its own spec table and its own currency: normal uses
				// CurRes[0], pvp uses PvpRes, guild uses GuildRes, kingdom uses KingdomRes,
				// activity uses CurRes[1] and heroSoul uses HeroRes.
				IShop shopSpec = FennoDexApplication.getSpecItem<IShop>(chipId);
			this.gemNum.text = shopSpec.PropNum.ToString();
			//钱不够
			if (profile.CurRes[0] < shopSpec.DrawPrice)
			{
				this.buy.GetComponent<UIButton>().isEnabled = false;
			}

			}
			else if(shopType.Equals("pvp"))
			{
				IPvpShop pvpShopSpec = FennoDexApplication.getSpecItem<IPvpShop>(chipId);
				this.gemNum.text = pvpShopSpec.PropNum.ToString();

				// The pvp price is scaled by the VIP discount and then floored; for example,
				// DrawPrice 100 with a discount of 0.8 needs 80 PvpRes.
				if (profile.PvpRes < Mathf.FloorToInt(pvpShopSpec.DrawPrice*VipPrivilegeManager.instance.getVipGoldShopDiscount()))
				{
					this.buy.GetComponent<UIButton>().isEnabled = false;
				}
			}
			else if(shopType.Equals("guild"))
			{
				IGuildShop guildShopSpec = FennoDexApplication.getSpecItem<IGuildShop>(chipId);
				this.gemNum.text = guildShopSpec.PropNum.ToString();

                if (profile.GuildRes < guildShopSpec.DrawPrice)
				{
					this.buy.GetComponent<UIButton>().isEnabled = false;
				}
			}
			else if(shopType.Equals("kingdom"))
			{
				IKingdomShop kingdomShopSpec = FennoDexApplication.getSpecItem<IKingdomShop>(chipId);
				this.gemNum.text = kingdomShopSpec.PropNum.ToString();
				if (profile.KingdomRes < kingdomShopSpec.DrawPrice)
				{
					this.buy.GetComponent<UIButton>().isEnabled = false;
				}
			}
			else if(shopType.Equals("activity"))
				{
					IActivityShop activityShopSpec = FennoDexApplication.getSpecItem<IActivityShop>(chipId);
					this.gemNum.text = activityShopSpec.PropNum.ToString();
					//钱不够
					if (profile.CurRes[1] < activityShopSpec.DrawPrice)
					{
						this.buy.GetComponent<UIButton>().isEnabled = false;
					}
				}else if(shopType.Equals("heroSoul"))
			    {
				    IHeroSoulShop heroShopsoul = FennoDexApplication.getSpecItem<IHeroSoulShop>(chipId);
				    gemNum.text = heroShopsoul.PropNum.ToString();
				    if (profile.HeroRes < heroShopsoul.DrawPrice)
				    {
					    this.buy.GetComponent<UIButton>().isEnabled = false;
				    }
			    }
			// The buy button is shown even when it was disabled above; for a shopType not listed,
			// the count from EquipChipList is kept and buy is not disabled.
			this.buy.SetActive(true);
			this.get.SetActive(false);
			this.slot.SetActive(false);
			this.sure.SetActive(false);

		}else
		{  //碎片界面过来的
			this.buy.SetActive(false);
			this.get.SetActive(true);
			this.slot.SetActive(true);
			this.sure.SetActive(false);
		}
	}

	//商店购买装备碎片
	public void shopBuy()
	{
		DCity cityData = FennoDexApplication.Instance.Variables ["DCity"] as DCity;
		DPlayerProfile profile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		// Buying needs CurRes[1] to be at least the first EquipPrice; otherwise "Game.BuyField" is
		// pushed and executed instead of "Game.BuyEquip".
		if ((profile.CurRes[1] - this.gemSpec.EquipPrice[0]) >= 0)
		{
			GameEvent gevent = LuaUtil.createGameEvent("Game.BuyEquip");
			gevent.Param.Add("awardId", gemSpec.Id);
			EventManager.Instance.pushEvent(gevent, this.gameObject);
		}
		else
		{
			GameEvent mevent = LuaUtil.createGameEvent("Game.BuyField");
			EventManager.Instance.pushEventAndExcute(mevent,this.gameObject);
		}
	}
	//确认
	public void confirm()
	{
		UIManager.Instance.popUI (1,true);
	}
}
