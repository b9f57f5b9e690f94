/*
 * Fills a star-up cost panel for the hero held by the parent UIHeroStarUpController. init expects
 * a dictionary with "uiCtrl" and "clickObjectParent" entries. It looks up the star-up spec for the
 * hero's star and QhLevel. Depending on rootCtrl.isChip, it shows either the chip cost or the prop
 * cost, with localized name, description and source text. It then colours the owned count with
 * K0Util's enough or not-enough colour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.UI;
using FennoDex.Application;
using com.model.bean.game.spec;
using FennoDex.Util;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using LitJson;

public class UIActivitionChipController : UIController
{
	public UILabel needNumber;						//所需数量
	public UILabel haveNumber;						//拥有数量
	public UILabel itemName;						//道具名称	
	public UILabel itemDistance;					//道具描述
	public UILabel itemNeed;						//道具获取方式
	public UISprite funnyFaceSprite;				//表情
	public UISprite ItemSprite;						//道具图片
	public DHero heroData{get;set;}					//当前英雄数据
	public UIHeroStarUpController rootCtrl{get;set;}
	public GameObject clickObjectParent{get;set;}

	//初始化
	public override void init(object param)
	{
		Dictionary<string,object> dic = param as Dictionary<string,object>;
		rootCtrl = dic["uiCtrl"] as UIHeroStarUpController;
		clickObjectParent = dic["clickObjectParent"] as GameObject;
		heroData = rootCtrl.heroData;
		// Spec key built from star and QhLevel, e.g. Star 3 and QhLevel 2 give "star-3-2".
		IHeroStarUp starInfo = FennoDexApplication.getSpecItem<IHeroStarUp>("star-"+heroData.Star.ToString() + "-" + heroData.QhLevel.ToString());
		JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;
		//碎片
		if(rootCtrl.isChip)
		{
		    //碎片显示装备信息 
			int needChip = starInfo.ChipNum/4;
			// needChip is ChipNum / 4 with integer division, e.g. ChipNum 10 gives 2.
			needNumber.text = needChip.ToString();
			funnyFaceSprite.spriteName = "shengxingguilian1";
			ItemSprite.spriteName = "shengxingbaoshi1";
			itemName.text = JsonUtil.getString(stringData,"ui.stone.name.chip");
			itemDistance.text = JsonUtil.getString(stringData,"ui.stone.discription.chip");
			itemNeed.text = JsonUtil.getString(stringData,"ui.stone.need.chip");
			List<DChip> chipList = FennoDexApplication.Instance.Variables["HeroChipList"] as List<DChip>;
			//判断碎片背包里是否有该英雄
			Boolean chipInBag = false;			//碎片被选中为true 否则为false
			// Scans the cached chip list for this hero's RefId; if none matches, haveNumber keeps
			// its previous text and colour.
			for(int i=0;i<chipList.Count;i++)
			{
				if(chipList[i].RefId.Equals(heroData.RefId))
				{
					int ownChipNum = chipList[i].ChipNum;			
					// Equal counts are enough: owning 2 chips when 2 are needed shows the enough
					// colour.
					if(ownChipNum >= needChip)
					{
						haveNumber.text = ownChipNum.ToString();
						haveNumber.color = K0Util.ENOUGH_COLOR;
					}
					else
					{
						haveNumber.text = ownChipNum.ToString();
						haveNumber.color = K0Util.NOT_ENOUGH_COLOR;
					}
					chipInBag = true;
					break;
				}
				
			}
		}
		//道具
		else
		{
			// StarUpProp[0] is the prop id used for lookups and text keys; StarUpProp[1] is the
			// required count, and Int32.Parse throws if it is not an integer.
			int needProp = Int32.Parse(starInfo.StarUpProp[1]);
			needNumber.text = needProp.ToString();					//需要道具的数量
			funnyFaceSprite.spriteName = "shengxingyaoshi1";
			ItemSprite.spriteName = "shengxingyaoshi1";
			itemName.text = JsonUtil.getString(stringData,"ui.prop.name."+starInfo.StarUpProp[0]);	//道具名称
			itemDistance.text = JsonUtil.getString(stringData,"ui.prop.description."+starInfo.StarUpProp[0]);	//道具描述
			itemNeed.text = JsonUtil.getString(stringData,"ui.prop.need."+starInfo.StarUpProp[0]);		//道具获取方式
			List<DProp> propList = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;
			// Like the chip branch, only the first matching prop sets haveNumber, and no match
			// leaves it unchanged.
			for(int i=0;i<propList.Count;i++)
			{
				//查找背包里道具的属性
				if(propList[i].RefId.Equals(starInfo.StarUpProp[0]))
				{
					//当前道具数量
					int ownPropNum =  propList[i].PropNum;			
					//当前拥有道具数量足够
					if(ownPropNum >= needProp)
					{
						haveNumber.text = ownPropNum.ToString();
						haveNumber.color = K0Util.ENOUGH_COLOR;
					}
					else
					{
						haveNumber.text = ownPropNum.ToString();
						haveNumber.color = K0Util.NOT_ENOUGH_COLOR;
					}
					break;
				}
				
			}
		}
		
	}

}
