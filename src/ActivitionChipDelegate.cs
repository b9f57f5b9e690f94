/*
 * Runs a hero star-up from the activation preview, spending either hero chips or a star-up stone
 * item depending on rootCtrl.isChip. onClick looks up the matching inventory entry, compares its
 * count with the requirement, and posts an MHeroOperation request; handleHttpMessage merges the
 * reply into player data, then plays an effect and closes the popup. The ctrl field is set in
 * onClick and read in the callback, so a click must come before any reply.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Activition chip delegate.
/// </summary>
using FennoDex.Delegate;
using FennoDex.Network.Http.Request;
using FennoDex;
using com.message.thrift.city;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Network.Http;
using com.model.bean.game.spec;
using FennoDex.Util;

public class ActivitionChipDelegate : UIDelegate {
	public GameObject uiRoot;//激活预览界面
	/// <summary>
	/// Cached from uiRoot on every click so that handleHttpMessage can reach the same controller
	/// when the reply arrives.
	/// </summary>
	private UIActivitionChipController ctrl;   
	public void onClick(GameObject obj){
		ctrl = uiRoot.GetComponent<UIActivitionChipController>(); 
		var hero = ctrl.heroData;
		var city = FennoDexApplication.Instance.Variables["DCity"] as DCity; 
		if (ctrl.rootCtrl.isChip) {
			var isFlag=false;
			var chipList=FennoDexApplication.Instance.Variables["HeroChipList"]as List<DChip>;
			// Linear search for the chip entry of this hero; a hero with no chip entry still falls
			// through to the request after the loop.
			for (int i = 0; i < chipList.Count; i++) {
				if (chipList[i].RefId.Equals(hero.RefId))
				{
					isFlag=true;
					// Required chips are starUpSpec.ChipNum / 4 in integer division: ChipNum 40
					// needs 10, so holding 12 sends the request, holding 10 sends it and drops the
					// entry, and holding 7 only closes the popup.
					if((int)chipList[i].ChipNum-(int)ctrl.rootCtrl.starUpSpec.ChipNum/4>=0)
					{
						if((int)chipList[i].ChipNum-(int)ctrl.rootCtrl.starUpSpec.ChipNum/4==0)
						{
							// The entry is removed locally before the request because the count
							// reaches exactly zero.
							K0Util.instance.removePlayerData("HeroChipList",chipList[i]);
						}
						var httpQuiz = HttpRequest.createInstance(typeof(MHeroOperation));
						httpQuiz.HandleMessage = this.handleHttpMessage;
						var request = httpQuiz.RequestData as MHeroOperation; 
						request.OpType = MHeroOperationConstants.HERO_STAR_UP_CHIP;
						request.HeroId = hero.Id_I;
						request.BagId = city.BagId;
						HttpTransport.Instance.post(httpQuiz);
						UIManager.waiting.show ();
					}else{
						UIManager.Instance.popUI(1,false);
					}
					break;
				}
			}
			// No chip entry for this hero was found, and the request is sent anyway.
			if(!isFlag)
			{
				var httpQuiz = HttpRequest.createInstance(typeof(MHeroOperation));
				httpQuiz.HandleMessage = this.handleHttpMessage;
				var request = httpQuiz.RequestData as MHeroOperation; 
				request.OpType = MHeroOperationConstants.HERO_STAR_UP_CHIP;
				request.HeroId = hero.Id_I;
				request.BagId = city.BagId;
				HttpTransport.Instance.post(httpQuiz);
				UIManager.waiting.show ();		
			}
		} else {
			var isFlag=false;
			var propList=FennoDexApplication.Instance.Variables["PropList"]as List<DProp>;
			for (int i = 0; i < propList.Count; i++) {
				// StarUpProp holds the item ref id at index 0 and its required count as a string
				// at index 1.
				if (propList[i].RefId.Equals(ctrl.rootCtrl.starUpSpec.StarUpProp[0]))
				{
					isFlag=true;
					// int.Parse throws FormatException if StarUpProp[1] is not an integer;
					// otherwise the count check mirrors the chip branch, with removal on exactly
					// zero.
					if((int)propList[i].PropNum-int.Parse(ctrl.rootCtrl.starUpSpec.StarUpProp[1])>=0)
					{
						if((int)propList[i].PropNum-int.Parse(ctrl.rootCtrl.starUpSpec.StarUpProp[1])==0){
							K0Util.instance.removePlayerData("PropList",propList[i]);
						}
						var httpQuiz = HttpRequest.createInstance(typeof(MHeroOperation));
						httpQuiz.HandleMessage = this.handleHttpMessage;
						var request = httpQuiz.RequestData as MHeroOperation; 
						request.OpType = MHeroOperationConstants.HERO_STAR_UP_STONE;
						request.HeroId = hero.Id_I;
						request.BagId = city.BagId;
						HttpTransport.Instance.post(httpQuiz);
						UIManager.waiting.show ();
					}else{
						UIManager.Instance.popUI(1,false);
					}
					break;
				}
			}
			if(!isFlag)
			{
				var httpQuiz = HttpRequest.createInstance(typeof(MHeroOperation));
				httpQuiz.HandleMessage = this.handleHttpMessage;
				var request = httpQuiz.RequestData as MHeroOperation; 
				request.OpType = MHeroOperationConstants.HERO_STAR_UP_STONE;
				request.HeroId = hero.Id_I;
				request.BagId = city.BagId;
				HttpTransport.Instance.post(httpQuiz);
				UIManager.waiting.show ();		
			}
		}
	}
	
	/// <summary>
	/// Each returned list or hero is merged only when present, and heroData is then set from
	/// ResHero whether or not it is null.
	/// </summary>
	private void handleHttpMessage(IRequest req){
		var response = MessageUtil.getResponseData (req) as MHeroOperation;
		if(response.ResChipList!=null){
			K0Util.instance.updatePlayerDataList("HeroChipList",response.ResChipList);    
		}
		if(response.ResHero!=null)
		{
			K0Util.instance.updatePlayerData("HeroList",response.ResHero);
		}
		if(response.ResPropList!=null){
			K0Util.instance.updatePlayerDataList("PropList",response.ResPropList);   
		}
		K0Util.instance.checkMessageExtension (response);
		UIManager.waiting.hide ();
		ctrl.rootCtrl.heroData = response.ResHero;

		// The clicked parent name selects the effect: "1di" to "4di" play (0,0) to (0,3), "5di"
		// plays (1,4), and any other name plays nothing.
		if(ctrl.clickObjectParent.name.Equals("1di"))
		{
			ctrl.rootCtrl.playEffect(0,0);
		}else if(ctrl.clickObjectParent.name.Equals("2di")){
			ctrl.rootCtrl.playEffect(0,1);
		}else if(ctrl.clickObjectParent.name.Equals("3di")){
			ctrl.rootCtrl.playEffect(0,2);
		}else if(ctrl.clickObjectParent.name.Equals("4di")){
			ctrl.rootCtrl.playEffect(0,3);
		}else if(ctrl.clickObjectParent.name.Equals("5di")){
			ctrl.rootCtrl.playEffect(1,4);
		}
		UIManager.Instance.popUI(1,false);    
	}
}
