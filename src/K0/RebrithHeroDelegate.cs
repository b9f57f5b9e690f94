/*
 * Asks the server to rebirth the hero selected in the UIRebrithHeroController on root. onClick
 * stops when no hero is chosen. It also stops when CurRes[1] is below the cost, which it finds by
 * looking up the hero's spec and then that spec's quality in the IRebirthHeroDiamond specs. The
 * reply applies each returned profile and list only when present. It files the hero under
 * "HeroList" when HomeId is non-empty and under "HeroBagList" otherwise, then refreshes the
 * controller's material text.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;


using K0.Native;
namespace K0{
/// <summary>
/// 进入英雄重生申请
/// </summary>
public class RebrithHeroDelegate:UIDelegate
{
	
	public GameObject root;
	//引用父类对象，方便读取
	public UIRebrithHeroController rootCtrl;

	
	

	public void onClick(GameObject obj) {
		//钻石
		DPlayerProfile playerData=FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		// Fetched again on every click, replacing any value assigned from outside. The reply
		// handler reuses it.
		rootCtrl = root.GetComponent<UIRebrithHeroController>();
		if(rootCtrl.heroData==null){
			UIManager.Instance.popErrorDlg ("ui.rebirth.nohero");
			return;
		}	
		
		IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(rootCtrl.heroData.RefId);
		IRebirthHeroDiamond diamndSpec = FennoDexApplication.getSpecItem<IRebirthHeroDiamond>(heroSpec.Quality.ToString());
		
		//钻石不足
		if((playerData.CurRes[1]-diamndSpec.Num)<0){
			 UIManager.Instance.popErrorDlg ("ui.confirm.error.diamondNotEnough");
		 	 return;
		}
		
	
		HttpRequest RQ = HttpRequest.createInstance(typeof (MHeroOperation));
		RQ.HandleMessage = new RequestCallback (handleHttpMessage);
		MHeroOperation operation = RQ.RequestData as MHeroOperation;

		operation.OpType = MHeroOperationConstants.HERO_REBRITH;
		operation.HeroId = rootCtrl.heroData.Id_I;
		
		DBag bagData=FennoDexApplication.Instance.Variables["DBag"] as DBag;
		operation.BagId = bagData.Id_I;
		
		HttpTransport.Instance.post (RQ);	
		UIManager.waiting.show();
		
		
		

	
	}
	
	

	
	private void handleHttpMessage(IRequest req)
	{
		var resp = MessageUtil.getResponseData (req) as MHeroOperation;
		
		if(resp.ResPlayerProfile!=null){
			K0Util.instance.updatePlayerData (resp.ResPlayerProfile); 
		}
		if(resp.ResPropList!=null){
			K0Util.instance.updatePlayerDataList("PropList",resp.ResPropList);
		}
		if(resp.ResGemList!=null){
			K0Util.instance.updatePlayerDataList("GemList",resp.ResGemList);
		}
		if(resp.ResChipList!=null){
			K0Util.instance.updatePlayerDataList("HeroChipList",resp.ResChipList);
		}
		

		
		if(resp.ResHero!=null){
			if(resp.ResHero.HomeId!=string.Empty){
				K0Util.instance.updatePlayerData("HeroList",resp.ResHero);
			}else{
				K0Util.instance.updatePlayerData ("HeroBagList",resp.ResHero); 
			}
		}
		//刷新文字信息
		rootCtrl.initBackMatals();
		
		//检查全局广播
		K0Util.instance.checkMessageExtension(resp);
		
		
		UIManager.waiting.hide();
		
		
	}
}
}
