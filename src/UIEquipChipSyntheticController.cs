/*
 * Compose screen for an equipment chip: Start takes the DChip from transData, looks up its IEquip
 * spec, and fills the names, owned and needed chip counts, compose cost, stars, icons and quality
 * sprites on three parallel displays. It then shows either canCompase or canNotCompase, based on
 * the chip count and the player's first currency.
 */
using UnityEngine;
using com.model.thrift.game;
using LitJson;
using FennoDex.Application;
using FennoDex.Util;
using com.model.bean.game.spec;
using FennoDex.UI;
using FennoDex.Event;

public class UIEquipChipSyntheticController:UIController  
{
	public UILabel equipChipName;   //装备碎片名
	public UILabel equipName;    //装备名
	public UILabel equipNum;    //装备数量
	public UILabel hasChipNum;   //已有碎片数量
	public UILabel needChipNum;  //需要碎片数量
	public UILabel costMoney;   //花费的金额
	public Transform starTrans1;
	public Transform starTrans2;
	public Transform starTrans3;
	public Transform canNotCompase;
	public Transform canCompase;
	public UISprite equipIcon1;
	public UISprite equipIcon2;
	public UISprite equipIcon3;
	public UISprite quality1;
	public UISprite quality2;
	public UISprite diBackground1;
	public UISprite diBackground2;
	
	//装备碎片数据
	public DChip chipData{ get; set;}
	
	// Use this for initialization
	void Start () {
		this.initBackground ();
		this.chipData = this.transData as DChip;
		JsonData stringConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
		DPlayerProfile profile =  FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		
		// Both name labels use the same "ui.equip.name." key, so the chip and the equipment show
		// the same text.
		this.equipChipName.text = JsonUtil.getString(stringConfig,"ui.equip.name."+this.chipData.RefId);
		this.equipName.text = JsonUtil.getString(stringConfig,"ui.equip.name."+this.chipData.RefId);
		this.equipNum.text = this.chipData.ChipNum.ToString();
		this.hasChipNum.text = this.chipData.ChipNum.ToString();
		IEquip spec = FennoDexApplication.getSpecItem<IEquip>(this.chipData.RefId);
		this.needChipNum.text = spec.NeedNum.ToString();
		this.costMoney.text = spec.ComposePrice[0].ToString();
		// Star children "1" to "5" on all three star rows are switched on up to Star and off above
		// it.
		for (int i=1;i<=5;i++)
		{
			if (i <= spec.Star)
			{
				this.starTrans1.FindChild(i.ToString()).gameObject.SetActive(true);
				this.starTrans2.FindChild(i.ToString()).gameObject.SetActive(true);
				this.starTrans3.FindChild(i.ToString()).gameObject.SetActive(true);
			}else
			{
				this.starTrans1.FindChild(i.ToString()).gameObject.SetActive(false);
				this.starTrans2.FindChild(i.ToString()).gameObject.SetActive(false);
				this.starTrans3.FindChild(i.ToString()).gameObject.SetActive(false);
			}
		}

		// Composing needs ChipNum to be at least NeedNum and CurRes[0] to be at least
		// ComposePrice[0]; for example, 8 of 10 chips shows canNotCompase even with enough money.
		if ((this.chipData.ChipNum < spec.NeedNum) || (profile.CurRes[0] < spec.ComposePrice[0]))
		{ 
			this.canNotCompase.gameObject.SetActive(true);
			this.canCompase.gameObject.SetActive(false);
		}else
		{
			this.canNotCompase.gameObject.SetActive(false);
			this.canCompase.gameObject.SetActive(true);
		}

		this.equipIcon1.spriteName = spec.Icon;
		this.equipIcon2.spriteName = spec.Icon;
		this.equipIcon3.spriteName = spec.Icon;
		// Sprite names are built from Quality, so Quality 2 gives "suipian2" and "pinzhidi2".
		this.quality1.spriteName = "suipian"+spec.Quality.ToString();
		this.quality2.spriteName = "suipian"+spec.Quality.ToString();
		this.diBackground1.spriteName = "pinzhidi"+spec.Quality.ToString();
		this.diBackground2.spriteName = "pinzhidi"+spec.Quality.ToString();

	}
}
