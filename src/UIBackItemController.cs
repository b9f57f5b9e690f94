/*
 * Each init override fills one backpack slot for one item kind (hero, equipment, medicine, gem or
 * prop) from the base fields itemName, itemNum and ItemData, looking the item up in the spec
 * tables for its icon and text. Hero slots also show a job badge and mark whether enough pieces
 * are held to assemble a hero the player does not own yet.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Action;
using FennoDex.Network.Http;
using FennoDex.Cache;
using FennoDex.Util;
using LitJson;

using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;

public class UIBackItemController : UIGameItemController {
  // 道具图标
	public UISprite IconSprite;

  // 道具数量
	public UILabel ItemNum;

  // 道具名称
	public UILabel ItemName;

  // 英雄头像
	public UITexture headTex;

  // 英雄装备
	public GameObject kingEquip;

  // 是否可合成
	public GameObject canSynthesis;

  /**
   * 道具数据
   */
	public TBase ItemData {
		get {return itemData;}
		set {itemData = value;}
	}

	public string name{get;set;}

	/// <summary>
	/// Destroys the head texture assigned in initHero so it is released with the slot, then runs
	/// the base cleanup.
	/// </summary>
	protected void OnDestroy() {
		if (headTex != null && headTex.mainTexture != null) {
			Destroy(headTex.mainTexture);
			headTex.mainTexture = null;
		}
		base.OnDestroy ();
	}

	protected override void initResItem() {
	}

	protected override void initHero() {
		// The hero id is itemName without its first two characters, so "abH1" gives "H1"; a name
		// shorter than two characters throws.
		string heroId = itemName.Substring(2);
		headTex.gameObject.SetActive(true);
		IHero spec = FennoDexApplication.getSpecItem<IHero>(heroId);
		headTex.mainTexture = UIHeroController.generateHeroHeadTexture(spec, true, UIRoleController.CS_HERO_HEAD);
		// A zero count hides the label; any other count reads like X12.
		if (itemNum == 0) {
			ItemNum.gameObject.SetActive(false);
		}
		else {
			ItemNum.text = "X" + itemNum.ToString();
		}

		ItemName.text = heroId;
		ItemName.gameObject.SetActive(false);
		// The job badge is the child named Sprite under the count label's parent.
		UISprite Sprite = ItemNum.transform.parent.FindChild("Sprite").GetComponent<UISprite>();
		// Without a spec the head and count are already set, but the badge and the synthesis mark
		// are left as they were.
		if (spec == null) {
			return;
		}

		// Jobs other than 1 to 3 keep the badge's current sprite.
		if (spec.Job == 1) {
			Sprite.spriteName = "zhanshi1";
		}
		else if (spec.Job == 2) {
			Sprite.spriteName = "fashi1";
		}
		else if (spec.Job == 3) {
			Sprite.spriteName = "mushi1";
		}

		// 获取玩家所拥有的英雄
		var patchHeros = FennoDexApplication.Instance.Variables["HeroBagList"] as List<DHero>;
		var myHeros = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		bool isMyHero = false;
		// A hero counts as owned when its spec id matches the RefId of an entry in HeroList or,
		// failing that, in HeroBagList.
		foreach(DHero hero in myHeros) {
			if (hero.RefId.Equals(spec.Id)) {
				isMyHero = true;
				break;	
			}
		}
		if (!isMyHero) {
			foreach(DHero hero in patchHeros) {
				if (hero.RefId.Equals(spec.Id)) {
					isMyHero = true;
					break;
				}
			}
		}

		// Example: 30 held with NeedNum 30 and no owned copy shows the mark; an owned hero never
		// shows it.
		if (itemNum >= spec.NeedNum && isMyHero == false) {
			canSynthesis.SetActive(true);
		}
		else {
			canSynthesis.SetActive(false);
		}
	}

	protected override void initEquip() {
		string name = itemName;
		var eqNames = FennoDexApplication.getSpecKeys<IEquip>();
		bool isEquip = false;
		// Linear search over every equipment spec key; a name that is not an equipment key leaves
		// the slot unchanged.
		foreach (var keyName in eqNames) {
			if (keyName.Equals(name)) {
				isEquip = true;
				break;
			}
		}

		if (isEquip) {
			kingEquip.SetActive(true);
			IEquip spec = FennoDexApplication.getSpecItem<IEquip>(name);
			this.name = name;
			ItemNum.text = "X" + itemNum.ToString();
			IconSprite.spriteName = spec.Icon;
			ItemName.text = itemStrName;
		}
	}

	protected override void initMedica() {
		DMedica medica = this.ItemData as DMedica;
		name = worldChooseMedicaName;
		IMedica spec = FennoDexApplication.getSpecItem<IMedica>(medica.RefId);
		JsonData strConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
		// Display names come from the string config under a key ending in the spec id.
		ItemName.text = JsonUtil.getString(strConfig, "ui.medica.name." + spec.Id);
		IconSprite.spriteName = spec.Icon;
		ItemNum.text = "X" + medica.MedicaNum.ToString();
	}

	protected override void initGem() {
		DGem Gem = this.ItemData as DGem;
		IGem spec = FennoDexApplication.getSpecItem<IGem>(Gem.RefId);
		JsonData strConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
		ItemName.text = JsonUtil.getString(strConfig, "ui.gem.name." + spec.Id);
		IconSprite.spriteName = spec.Icon;
		ItemNum.text = "X" + Gem.GemNum.ToString();
	}

	protected override void initProp() {
		JsonData strConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
		DProp item = this.ItemData as DProp;
		IProp spec = FennoDexApplication.getSpecItem<IProp>(item.RefId);
		int specType = spec.Type;
		var propList = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;

		ItemName.text = JsonUtil.getString(strConfig, "ui.prop.name." + spec.Id);
		IconSprite.spriteName = spec.Icon;
		ItemNum.text = "X" + item.PropNum;
	}
}
