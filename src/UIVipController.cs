/*
 * Runs the VIP panel, which has a diamond shop page and a privilege page. init saves the label
 * texts as format templates and reads the player's profile and VIP data from the shared Variables.
 * It fills the progress bar and shop, then opens the page chosen by the int passed in. The
 * privilege page lists, numbered, each privilege of one VIP level plus its reward items, and the
 * left and right arrows browse levels 0 to 15 starting from the player's own level. After each
 * browse the arrows are ignored until Update has counted a few frames.
 */
using System;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.Application;
using LitJson;
using UnityEngine;

/// <summary>
/// Page to open, passed to init as a boxed int.
/// </summary>
enum UIVipShowType
{
	VST_SHOP = 0,
	VST_PRIVILEGE = 1,
}

public class UIVipController : UIController {

	//-------------------资源-------------------
	public GameObject awardItemPrefab;
	public GameObject diamondShopItem;
	public GameObject vipShop;
	public GameObject vipPrivilege;
	public Transform vipLevelParent;
	public Transform vipProgressLevelParent;
	public Transform vipLogoParent;
	public Transform vipAwardItemAnchor;
	public UISlider vipProgress;
	public Transform grid;
	public UILabel curDiamondNum1, curDiamondNum2, needDiamond, needAllDiamond, vipLevel, vipPrivilegeDiscription;
	private com.model.thrift.game.DPlayerProfile playerProfile;
	private com.model.thrift.game.DVip vipData;
	/// <summary>
	/// Level shown on the privilege page; starts at the player's level and moves with the arrows.
	/// </summary>
	private int curVipLevel;
	private string needDiamondText, needAllDiamondText, vipLevelText;

	//-------------------配置文件-------------------
	private LitJson.JsonData strData;

	//-------------------变量-------------------
	private int frameCount;
	/// <summary>
	/// Set false after an arrow press and back to true by Update a few frames later.
	/// </summary>
	private bool canClick = true;

	public override void init (object param)
	{
		// (int)param throws unless param is a boxed int; VST_PRIVILEGE opens the privilege page,
		// any other value opens the shop.
		UIVipShowType showType = (UIVipShowType)(int)param;
		strData = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
		//先保存界面上的文本模板，之后用来格式化显示
		needDiamondText = needDiamond.text;
		needAllDiamondText = needAllDiamond.text;
		vipLevelText = vipLevel.text;

		// initVipInfo already builds the shop, so this second initVipShop call finds a filled grid
		// and only re-initialises the existing items.
		initVipInfo();
		initVipShop();
		if (showType == UIVipShowType.VST_PRIVILEGE)
		{
			showVipPrivilege();
		}
		else
		{
			showVipShop();
		}
		// Set after the page is shown, so the arrows start browsing from the player's own level.
		curVipLevel = vipData.VipLevel;

	}
	
	public void initVipInfo()
	{
		playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;
		vipData = FennoDexApplication.Instance.Variables["DVip"] as com.model.thrift.game.DVip;

		//设置当前的vip信息：进度条，已有钻石，vip等级，期待钻石，升级所需钻石
		vipProgress.value = calculateSliderPrecent(vipData.VipLevel, vipData.VipExp);
		curDiamondNum1.text = playerProfile.CurRes[1].ToString();
		curDiamondNum2.text = playerProfile.CurRes[1].ToString();

		int level = vipData.VipLevel;
		// The progress level row has children 0 to 14, so levels 15 and above show child 14.
		if (level >= 15)
			level = 14;
		for (int i = 0; i < 15; i++)
		{
			if (i == level)
				vipProgressLevelParent.FindChild(i.ToString()).gameObject.SetActive(true);
			else
				vipProgressLevelParent.FindChild(i.ToString()).gameObject.SetActive(false);
		}	
		initVipShop();
	}
	//这个函数的意思就是根据当前的vip等级和剩余exp，来计算slider还应该进度几个，传入参数是当前级别和当前的exp，返回一个计算后的float
	private float calculateSliderPrecent(int level, long exp)
	{
		// At level 15 or higher there is no next level, so the needed-diamond label is hidden and
		// the bar is full.
		if (level >= 15)
		{
			needDiamond.gameObject.SetActive(false);
			return 1;
		}
		com.model.bean.game.spec.IVip vip1 = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IVip>(level.ToString());
		com.model.bean.game.spec.IVip vip2 = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IVip>((level + 1).ToString());
		long curExp = vip1.Exp;
		long nextExp = vip2.Exp;

		// Example: thresholds 100 for this level and 300 for the next with exp 150 give
		// (150-100)/(300-100) = 0.25, and the label shows (300-150)*10 = 1500.
		float curPrecent = (float)(exp - curExp) / (float)(nextExp - curExp);
		needDiamond.text = JsonUtil.getString(null, needDiamondText, (nextExp - exp) * 10);
		return curPrecent;
	}

	//初始化vip商城，其实就是钻石商城，和钻石有缘，保持同步更新
	private void initVipShop()
	{
		// A filled grid means the items already exist, so each is refreshed with InitItem(null)
		// instead of being created again.
		if (grid.childCount != 0)
		{
			UIShopDiamondItemController[] diamondItemArray = grid.GetComponentsInChildren<UIShopDiamondItemController>();
			foreach (UIShopDiamondItemController item in diamondItemArray)
				item.InitItem(null);
		}
		else
		{
			Dictionary<string, object>.ValueCollection allDiamondShop = FennoDexApplication.getAllSpecItem<com.model.bean.game.spec.IDiamondShop>();
			List<com.model.bean.game.spec.IDiamondShop> newList = new List<com.model.bean.game.spec.IDiamondShop>();
			foreach (com.model.bean.game.spec.IDiamondShop diamondShop in allDiamondShop)
			{
				newList.Add(diamondShop);
			}
			// Sorts by Type, then by Price within a Type, both ascending; each item object is
			// named by its price.
			newList.Sort(delegate(com.model.bean.game.spec.IDiamondShop left, com.model.bean.game.spec.IDiamondShop right) {
				if (left.Type == right.Type)
					return left.Price.CompareTo(right.Price);
				else
					return left.Type.CompareTo(right.Type);
			});
			
			foreach (com.model.bean.game.spec.IDiamondShop diamondShop in newList)
			{
				UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(diamondShopItem) as UnityEngine.GameObject;
				LuaUtil.initGameObject(gameObject, grid, diamondShop.Price.ToString());
				UIShopDiamondItemController _ctrl = gameObject.GetComponent<UIShopDiamondItemController>();
				_ctrl.uiRootCtrl = this;
				_ctrl.InitItem(diamondShop);
			}
		}
	}
	//初始化vip特权
	private void initVipPrivilege(int vipLevel)
	{
		//显示vip等级
		for (int i = 0; i <= 15; i++)
		{
			// Level label and logo children are named 0 to 15; only the one for vipLevel stays
			// active.
			if (i == vipLevel)
			{
				vipLevelParent.FindChild(i.ToString()).gameObject.SetActive(true);
				vipLogoParent.FindChild(i.ToString()).gameObject.SetActive(true);
			}
			else
			{
				vipLevelParent.FindChild(i.ToString()).gameObject.SetActive(false);
				vipLogoParent.FindChild(i.ToString()).gameObject.SetActive(false);
			}
		}
		//首先拿到一些定表的数据
		com.model.bean.game.spec.ISoulBox soulData = FennoDexApplication.getSpecItem<com.model.bean.game.spec.ISoulBox>("1");
		com.model.bean.game.spec.IVip vipDataOfLevel = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IVip>(vipLevel.ToString());
		com.model.bean.game.spec.IVip zeroLevel = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IVip>("0");
		com.model.bean.game.spec.IGrowthPlan planData = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IGrowthPlan>("1");
		// str starts null and C# concatenation treats null as empty; index numbers only the
		// privileges actually added, so the list runs 1, 2, 3 without gaps.
		string str = null;
		int index = 1;
		if (vipDataOfLevel.GoldShop > 0)
			str += JsonUtil.getString(strData, "ui.vip.privilege.discount", index++, vipDataOfLevel.GoldShop * 100) + "%\n";
		// The recruit privilege is listed when this level's WorldRecruitTime is exactly half of
		// level 0's.
		if (zeroLevel != null && vipDataOfLevel.WorldRecruitTime * 2 == zeroLevel.WorldRecruitTime)
		{
			str += JsonUtil.getString(strData, "ui.vip.privilege.recruit", index++) + "\n";
		}
		if (vipDataOfLevel.SkillPointBuyTimes > 0)
			str += JsonUtil.getString(strData, "ui.vip.privilege.canResetSkill", index++, vipDataOfLevel.SkillPointBuyTimes) + "\n";
		if (vipDataOfLevel.ArenaBuyTimes > 0)
			str += JsonUtil.getString(strData, "ui.vip.privilege.areneBuyTimes", index++, vipDataOfLevel.ArenaBuyTimes) + "\n";
		if (vipDataOfLevel.GoldBuyTimes > 0)
			str += JsonUtil.getString(strData, "ui.vip.privilege.goldBuyTimes", index++, vipDataOfLevel.GoldBuyTimes) + "\n";
		if (vipDataOfLevel.DungeonAward > 1)
			str += JsonUtil.getString(strData, "ui.vip.privilege.dungeon", index++) + "\n";
		if (vipDataOfLevel.SummonOneHero > 0)
			str += JsonUtil.getString(strData, "ui.vip.privilege.halfRecruitPrice", index++) + "\n";
		if (vipDataOfLevel.FreeShopTimes > 0)
			str += JsonUtil.getString(strData, "ui.vip.privilege.shopfreshTimes", index++, vipDataOfLevel.FreeShopTimes) + "\n";
		if (vipDataOfLevel.KingBuyTimes > 0)
			str += JsonUtil.getString(strData, "ui.vip.privilege.kingBuyTimes", index++, vipDataOfLevel.KingBuyTimes) + "\n";
		// Soul box and growth plan entries depend on level thresholds in their own spec rows, not
		// on the VIP row.
		if (vipLevel >= soulData.SeeVipLv)
			str += JsonUtil.getString(strData, "ui.vip.privilege.soulbox1", index++) + "\n";
		if (vipLevel >= soulData.UseVipLv)
			str += JsonUtil.getString(strData, "ui.vip.privilege.soulbox2", index++) + "\n";
		if (vipDataOfLevel.Diamond > 0)
			str += JsonUtil.getString(strData, "ui.vip.privilege.diamond", index++, vipDataOfLevel.Diamond) + "\n";
		if (vipLevel >= planData.VipLvLimit)
			str += JsonUtil.getString(strData, "ui.vip.privilege.growplan", index++) + "\n";
		// The last entry gets no trailing newline.
		if (vipDataOfLevel.SummonTenOdd > 0)
			str += JsonUtil.getString(strData, "ui.vip.privilege.redhero", index++) +"";
		vipPrivilegeDiscription.text = str;//特权描述
		this.vipLevel.text = vipLevelText;
		// Uses the same ×10 factor on Exp as the needed-diamond label.
		needAllDiamond.text = JsonUtil.getString(null, needAllDiamondText, vipDataOfLevel.Exp * 10);
		this.vipLevel.text = JsonUtil.getString(null, vipLevelText, vipLevel);
		//vip特有物品
		while (vipAwardItemAnchor.childCount != 0)
		{
			// DestroyImmediate lets the loop condition see childCount fall.
			UnityEngine.Object.DestroyImmediate(vipAwardItemAnchor.GetChild(0).gameObject);
		}

		UIGrid _grid = vipAwardItemAnchor.GetComponent<UIGrid>();
		foreach (string itemName in vipDataOfLevel.ItemList)
		{
			// Empty and literal "null" entries in ItemList are skipped.
			if (itemName.Equals(string.Empty))
				continue;
			if (itemName.Equals("null"))
				continue;
			
			UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(awardItemPrefab) as UnityEngine.GameObject;
			
			LuaUtil.initGameObject(gameObject,vipAwardItemAnchor,itemName);
			
			UIGameItemController _ctrl = gameObject.GetComponent<UIGameItemController>();

			var param = new System.Collections.Generic.Dictionary<string, object>();
            param.Add("itemName", itemName);
			_ctrl.InitItem(param);
			_grid.AddChild(gameObject.transform);
		}
	}
	
	public void showVipShop()
	{
		vipShop.SetActive(true);
		vipPrivilege.SetActive(false);
	}
	public void showVipPrivilege()
	{
		vipShop.SetActive(false);
		vipPrivilege.SetActive(true);
		initVipPrivilege(vipData.VipLevel);
	}
	
	public void onLeftClick()
	{
		if (!canClick)
			return;
		// Going below 0 restores 0 and returns without redrawing or locking the arrows.
		curVipLevel--;
		if (curVipLevel < 0)
		{
			curVipLevel = 0;
			return;
		}
		initVipPrivilege(curVipLevel);
		canClick = false;
	}
	
	public void onRightClick()
	{
		if (!canClick)
			return;
		curVipLevel++;
		// Going above 15 restores 15 the same way.
		if (curVipLevel > 15)
		{
			curVipLevel = 15;
			return;
		}
		initVipPrivilege(curVipLevel);
		canClick = false;
	}

    /**
     * 通过这个主要是为了解决如果手机端快速连击点击左右箭头的会出现的bug
     * canClick就是UI面板在处理一个操作的时候不会再处理另外一个操作
     * 将这个的用途扩向大多数，而不是专门的解决特定的某个bug
     * */
	private void Update()
	{
		if (!canClick)
		{
			// Post-increment checks 0, 1, 2, 3 and then 4, so clicks are accepted again on the
			// fifth Update after a press.
			if (frameCount++ > 3)
			{
				canClick = true;
				frameCount = 0;
			}
		}
	}
}
