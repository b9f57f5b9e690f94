/*
 * Sends the heroes selected in the rebirth screen for smelting, with the stored bag id. The reply
 * updates the profile, chips and buildings, deletes removed chips, and takes each smelted hero out
 * of the stored lists. rootCtrl is set in onClick and then used by the reply handler to refresh
 * the returned hero souls.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using com.model.thrift.game;

public class SmeltHeroDelegate : UIDelegate {
	public GameObject root = null;
	private UIRebrithHeroController rootCtrl = null;
	
	public void onClick(GameObject obj) {
		
		rootCtrl = root.GetComponent<UIRebrithHeroController>();
		// An empty selection sends nothing and shows no waiting indicator.
		if(rootCtrl.smeltHeroList.Count==0){
			return  ;
		}
		HttpRequest request = HttpRequest.createInstance(typeof(MHeroOperation));
		request.HandleMessage = handleHttpMessage;
		MHeroOperation mHeroOperation = request.RequestData as MHeroOperation;
		
		mHeroOperation.OpType = MHeroOperationConstants.HERO_SMELT ;
		DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		mHeroOperation.BagId = bag.Id_I ;
		mHeroOperation.SmeltList = rootCtrl.smeltHeroList;
		HttpTransport.Instance.post(request);	
		UIManager.waiting.show();
	}
	
		private void handleHttpMessage(IRequest req) {
		MHeroOperation mHeroOperation = MessageUtil.getResponseData(req) as MHeroOperation;
		if(mHeroOperation.ResPlayerProfile != null){
			K0Util.instance.updatePlayerData(mHeroOperation.ResPlayerProfile) ;
		}
		if(mHeroOperation.ResChipList!=null){
			K0Util.instance.updatePlayerDataList("HeroChipList", mHeroOperation.ResChipList) ;
		}
		if(mHeroOperation.DeletChipList!=null){
			foreach(DChip delectChip in mHeroOperation.DeletChipList){
				K0Util.instance.removePlayerData("HeroChipList", delectChip) ;
			}
		}
		if(mHeroOperation.ResBuildingList!=null){
			K0Util.instance.updatePlayerDataList("BuildingList", mHeroOperation.ResBuildingList) ;
		}
		if(mHeroOperation.ResHeroList != null){
			foreach(DHero hero in mHeroOperation.ResHeroList){
				// A hero with any HomeId other than the empty string, null included, is removed
				// from HeroList; the rest are removed from HeroBagList.
				if(hero.HomeId!=string.Empty){
					K0Util.instance.removePlayerData("HeroList", hero) ;				
				}else{
					K0Util.instance.removePlayerData("HeroBagList", hero) ;				
				}
			}	
		}
		rootCtrl.initBackHeroSoul() ;
		K0Util.instance.checkMessageExtension(mHeroOperation);
		UIManager.waiting.hide();
	}
}
