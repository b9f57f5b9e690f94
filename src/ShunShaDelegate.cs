/*
 * Posts a FIGHT_TO_NORMAL dungeon request for the dungeon and monster shown in the underground
 * info panel, using the player's own city. handleHttpMessage uses the homeCtrl set by onClick, so
 * a reply must follow a click. The reply updates stored data and the home view, then closes all
 * UI.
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

public class ShunShaDelegate : UIDelegate {
	public GameObject uiRoot = null;
	
	private HomeController homeCtrl = null;
	
	public void onClick(GameObject obj) {
		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		homeCtrl = homeRoot.GetComponent<HomeController>();
		UIUndergroundInfoController ctrl = uiRoot.GetComponent<UIUndergroundInfoController>();
	
		HttpRequest request = HttpRequest.createInstance(typeof(MDungeonOperation));
		request.HandleMessage = handleHttpMessage;
		MDungeonOperation mdungeon = request.RequestData as MDungeonOperation;
		mdungeon.OpType = MDungeonOperationConstants.FIGHT_TO_NORMAL;
		mdungeon.MonsterIdx = ctrl.data.MonsterIdx;
		mdungeon.DungeonId = ctrl.data.Id_I;
			DCity ownCity = HomeController.getCity(false);
		mdungeon.CityId = ownCity.Id_I;
		
		HttpTransport.Instance.post(request);
		UIManager.waiting.show();
	}
	
	
	
	private void handleHttpMessage(IRequest req) {
		MDungeonOperation mdungeon = MessageUtil.getResponseData(req) as MDungeonOperation;
		DCity city = mdungeon.ResCity;
		if(city!=null){
			city=K0Util.instance.updatePlayerData(city) as DCity;
			homeCtrl.setData(city);
		}
		if(mdungeon.ResHeroList!=null){
			K0Util.instance.updatePlayerDataList("HeroList", mdungeon.ResHeroList);
		}		
		DDungeon dung = mdungeon.ResDungeon;
		UIUndergroundInfoController ctrl = uiRoot.GetComponent<UIUndergroundInfoController>();
		// The panel receives the dungeon even when the reply has none, and monster slot 1 is
		// re-enabled in both cases.
		ctrl.dungeonInfo(dung);
		ctrl.monsterTable[1].unDisable();
		
		if (dung != null)
		{
			dung=K0Util.instance.updatePlayerData("DungeonList", dung) as DDungeon;
			UIMainController mainUI=homeCtrl.mainUIObject.GetComponent<UIMainController>() ;
			K0Util.instance.updatePlayerData(mdungeon.ResPlayerProfile);
			mainUI.updateCoinLabel(mdungeon.ResPlayerProfile);
			// underTable is indexed by the dungeon's Layer, and that layer's heroes and box are
			// cleared after its data is set.
			homeCtrl.underTable[dung.Layer].setData(dung);
			
			homeCtrl.underTable[dung.Layer].clearHero();
			homeCtrl.underTable[dung.Layer].destoryBox();
			// monsterTable keys start at 1, so a Count of 3 updates keys 1, 2 and 3.
			for(int i = 0; i < homeCtrl.underTable[dung.Layer].monsterTable.Count; i++)
			{
				homeCtrl.underTable[dung.Layer].monsterTable[i + 1].dungeonData = dung;
			}
		}
		K0Util.instance.checkMessageExtension(mdungeon);
		UIManager.Instance.popAllUI() ;
		UIManager.waiting.hide();
	}
}
