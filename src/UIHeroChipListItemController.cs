/*
 * Fills one row of a hero-chip smelting list from a DChip and lets the player choose how many of
 * that chip to use. setData looks up the hero spec by the chip's RefId and draws the name, quality
 * frames, job icon, head texture and four battle values. The select and cancel handlers keep the
 * row's selected-count label and the parent list's shared selectTable in step, keyed "c-" plus the
 * RefId. Both handlers read the selected count back from the seletChipNum label text, so that
 * label must hold an integer before either runs.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Cache;
using FennoDex.Util;
using FennoDex.Resource;
using com.model.bean.game.spec;

public class UIHeroChipListItemController : UIController
{
	public UILabel name;
	public UILabel[] battlePropretyLabels = new UILabel[4];
	public UISprite quality;
	public UISprite qualityBackground;
	public UISprite jobSprite;
	public UITexture headTex;
	public UILabel seletChipNum;
	public UILabel seletState;
	public UILabel haveNum;
	public DChip heroChipData
	{
		get;
		set;
	}
	public UISmeltHeroListController uiRootCtrl
	{
		get;
		set;
	}
	protected JsonData str;
	protected IHero heroInfo;
	
	public void setData(DChip data){
		heroChipData=data;
		str = FennoDexApplication.Instance.Config["string"] as JsonData;
		heroInfo = FennoDexApplication.getSpecItem<IHero>(heroChipData.RefId);
		name.text = JsonUtil.getString(str,"ui.hero.name."+heroChipData.RefId);
		quality.spriteName = "pinzhik"+heroInfo.Quality;
		qualityBackground.spriteName = "pinzhidi"+heroInfo.Quality;
		if(heroInfo.Job == 1){
			jobSprite.spriteName = "zhanshi1";
		}else if(heroInfo.Job == 2){
			jobSprite.spriteName = "fashi1";
		}else if(heroInfo.Job == 3){
			jobSprite.spriteName = "mushi1";
		}
		headTex.mainTexture = UIHeroController.generateHeroHeadTexture(heroInfo,true,UIRoleController.CS_HERO_HEAD);
		float[] tempPropertylist = heroInfo.BattleProperty;

		for(int i=0;i<4;i++){
			battlePropretyLabels[i].text = tempPropertylist[i].ToString();
		}

		haveNum.text = heroChipData.ChipNum.ToString();
		// Uses whatever count the selection label already shows: a label showing 0 with 7 chips
		// gives 0/7.
		seletState.text = seletChipNum.text+"/"+heroChipData.ChipNum;
	}

	public void onSelectSmellHeroChip(){
		Dictionary<string,int> seletTable = uiRootCtrl.selectTable;
		int seletNum = int.Parse(seletChipNum.text);

		// Stops at the owned count, so with 3 chips a fourth tap leaves the count at 3.
		if(seletNum>=heroChipData.ChipNum){
			return;
		}

		if(seletTable.ContainsKey("c-"+heroChipData.RefId)){
			seletTable["c-"+heroChipData.RefId]=seletNum+1;
		}else{
			// A new chip type is refused once the shared table holds four entries, so at most four
			// distinct chips can be selected; raising an entry that is already there has no such
			// limit.
			if(seletTable.Count>=4){
				return ;
			}
			seletTable.Add("c-"+heroChipData.RefId,seletNum+1);
			uiRootCtrl.setSeletSate();
		}
		seletChipNum.text=(seletNum+1).ToString();
		seletState.text=(seletNum+1).ToString()+"/"+heroChipData.ChipNum;

	}

	public void onCancelSmeltHeroChip(){
		Dictionary<string,int> seletTable = uiRootCtrl.selectTable;
		int seletNum = int.Parse(seletChipNum.text);
		
		if(seletNum<=0){
			return;
		}
		
		if(seletTable.ContainsKey("c-"+heroChipData.RefId)){
			seletTable["c-"+heroChipData.RefId]=seletNum-1;
			// Dropping to zero removes the key, so the entry no longer counts toward the
			// four-entry limit; the parent is told only when the set of keys changes.
			if(seletNum-1==0){
				seletTable.Remove("c-"+heroChipData.RefId);
				uiRootCtrl.setSeletSate();
			}
			
		}else{
			return;
		}
		seletChipNum.text=(seletNum-1).ToString();
		seletState.text=(seletNum-1).ToString()+"/"+heroChipData.ChipNum;
		
	}

	protected void OnDestroy()
	{
		// Each row gets its own head texture from generateHeroHeadTexture, so the row destroys it
		// here.
		if(headTex.mainTexture != null)
		{
			Object.Destroy(headTex.mainTexture);
			headTex.mainTexture=null;
		}
		base.OnDestroy();
	}
}
