/*
 * Fills one hero row or card from a DHero. It shows four battle values, name, level and enhance
 * level, quality frames, job icon, star row, fight force as digit sprites, element icon, a 3D
 * model and a busy marker. InitItem unpacks a parameter dictionary and hands the data to
 * heroDetailInfo, which other screens also call directly with their own camera.
 */
using UnityEngine;
using com.model.thrift.game;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Resource;
using com.model.bean.game.spec;
using LitJson;
using FennoDex.Cache;
using FennoDex.Util;

public class UIHeroCommonListItemController : UIController {
	
	public DHero heroData
	{
		get;
		set;
	}
	public Object roleRoot;
	public Transform avatorAnchor;
	public UILabel name;
	public UILabel level;
	public UILabel qhLv;
	public UILabel[] battlePropretyLabels = new UILabel[4];
	public UISprite quality;
	public UISprite qualityBackground;
	public UISprite jobSprite;
	public Transform starRoot;
	public UISprite giftIcon;
	protected JsonData str;
	public Transform battleFight;
	public GameObject busyObj;
	protected string listType;

	public UIHeroListController uiRootCtrl
	{
		get;
		set;
	}
	
	public int index
	{
		get;
		set;
	}

	protected IHero heroInfo;
	
	public bool canSeeHeroBar
	{
		get;
		set;
	}
	
	/// <summary>
	/// Expects a Dictionary with the keys "HeroData", "UICtrl" (a UIHeroListController whose
	/// viewCamera is used) and "index" (an int). The key "canSeeHeroBar" is optional, and the bar
	/// setting stays false when it is absent.
	/// </summary>
	public virtual void InitItem(object param)
	{
		Dictionary<string, object> itemDetail = param as Dictionary<string, object>;
		heroData=itemDetail["HeroData"] as DHero;
		uiRootCtrl = itemDetail["UICtrl"] as UIHeroListController;
		index=(int) itemDetail["index"];
		if(itemDetail.ContainsKey("canSeeHeroBar"))
		{
			canSeeHeroBar = (bool)itemDetail["canSeeHeroBar"];
		}
		heroDetailInfo(heroData,uiRootCtrl.viewCamera);
	}
	
	public void heroDetailInfo(DHero heroData,Transform viewCamera){
		str = FennoDexApplication.Instance.Config["string"] as JsonData; 
		listType=(string) FennoDexApplication.Instance.Variables["heroList_click_type"];
		float[] bpList = LuaUtil.getBattleAttribute(heroData, string.Empty);
		for(int i=0;i<4;i++){
			// Attribute values are cast to int, which drops any fraction, so 52.8 shows as 52.
			battlePropretyLabels[i].text=((int)bpList[i]).ToString();
		}

		heroInfo = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
		name.text = JsonUtil.getString(str,"ui.hero.name."+heroData.RefId);
		level.text = heroData.Level.ToString();
		// Enhance level 0 shows nothing, and level 3 shows "+3".
		if(heroData.QhLevel==0){
			qhLv.text = string.Empty;
		}else{
			qhLv.text = "+"+heroData.QhLevel.ToString();
		}
		quality.spriteName = "pinzhik"+heroInfo.Quality;
		qualityBackground.spriteName = "pinzhidi"+heroInfo.Quality;
		if(heroInfo.Job == 1){
			jobSprite.spriteName = "zhanshi1";
		}else if(heroInfo.Job == 2){
			jobSprite.spriteName = "fashi1";
		}else if(heroInfo.Job == 3){
			jobSprite.spriteName = "mushi1";
		}
		int starNum = heroData.Star;
		for(int i=1;i<=5;i++){
			if(i<=starNum){
				starRoot.FindChild("xing-"+i).gameObject.SetActive(true);
			}else{
				starRoot.FindChild("xing-"+i).gameObject.SetActive(false);
			}
		}
		
		string battleFightString = heroData.FightForce.ToString();
		// Child "1" takes the last digit, child "2" the one before it, and so on. FightForce 1234
		// sets 1 to zl4, 2 to zl3, 3 to zl2 and 4 to zl1. Children beyond the digit count keep
		// their previous sprite.
		for(int i=0;i<battleFight.childCount;i++){
			if(i<battleFightString.Length){
				Transform singleBattle = battleFight.FindChild((i+1).ToString());
				singleBattle.gameObject.GetComponent<UISprite>().spriteName="zl"+battleFightString.Substring(battleFightString.Length-1-i,1);
			}
		}
		
		IDungeon giftDungeon = FennoDexApplication.getSpecItem<IDungeon>(heroInfo.Gift);
		 
		giftIcon.spriteName = "ui-icon-buff-"+heroInfo.ElementMain;

		// A new model is instantiated under avatorAnchor on every call.
		GameObject avator = Instantiate(roleRoot) as GameObject;
		LuaUtil.initGameObject(avator,avatorAnchor);
		UIHeroController roleController = (UIHeroController) avator.GetComponent<UIHeroController>();
		roleController.refCameraTrans=viewCamera;
		roleController.setData(heroData);
		if(canSeeHeroBar){
			roleController.initHeroBar(canSeeHeroBar);
		}
		roleController.setBaseAnimation("idle",1);
		roleController.turnRight();

		// The busy marker can only show in the "DungeonHeroList" list type, and then only when
		// DungeonId is neither empty nor the text "null".
		if(listType.Equals("DungeonHeroList")){
			if(!heroData.DungeonId.Equals(string.Empty)&&!heroData.DungeonId.Equals("null")){
				busyObj.SetActive(true);
			}else{
				busyObj.SetActive(false);
			}
		}else{
			busyObj.SetActive(false);
		}
	}
}
