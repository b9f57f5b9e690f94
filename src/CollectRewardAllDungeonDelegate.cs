/*
 * Collects rewards from every dungeon with FightState 2 in one request and refreshes those
 * dungeons from the reply. onClick fills dungeonIdList, and handleHttpMessage uses its count to
 * walk ResDungeonList, so the two lists are matched by position. For each returned dungeon it
 * finds the DungeonController for that layer, stores the new data, rebinds the box anchor, clears
 * the box and heroes, and points every monster at the new data.
 */
using UnityEngine;
using System.Collections.Generic;
using com.model.thrift.game;
using com.message.thrift.city;
using com.model.bean.game.spec;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.UI;

public class CollectRewardAllDungeonDelegate : FennoDex.Delegate.UIDelegate {
	private object c;
	private DungeonController dungeonCtrl;
	private List<string> dungeonIdList = new List<string>();
	
	public Dictionary<int, List<string>> collectAward { get; set; }
	public List<string> collectAwardIdList { get; set; }
	
	public void onClick(GameObject obj) {
		HttpRequest req = HttpRequest.createInstance(typeof(com.message.thrift.city.MDungeonOperation));
		req.HandleMessage =this.handleHttpMessage;
		MDungeonOperation msg = req.RequestData as MDungeonOperation;
		msg.OpType = MDungeonOperationConstants.COLLECT_REWARD;
		DCity cityD = HomeController.getCity(false);
		List<DDungeon> dungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;

		// Cleared on each click so the list holds only this request's ids, which the reply handler
		// relies on for its count.
		dungeonIdList.Clear();
		foreach( DDungeon d in dungeonList) {

			if(d.FightState==2) {
				dungeonIdList.Add(d.Id_I);
			}

		}
		
		msg.DungeonIdList = dungeonIdList;
		msg.CityId = cityD.Id_I;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}

	private void handleHttpMessage(IRequest req) {
		MDungeonOperation msg = (object)MessageUtil.getResponseData(req) as MDungeonOperation;
		List<DDungeon> dDungeonList = msg.ResDungeonList;
		if(msg.ResPlayerProfile!=null) {
			K0Util.instance.updatePlayerData(msg.ResPlayerProfile);
		}
		if(msg.ResCity!=null) {
			K0Util.instance.updatePlayerData(msg.ResCity);
		}
		GameObject HomeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeCtrl = HomeRoot.GetComponent<HomeController>();
		UIMainController mainCtrl = homeCtrl.mainUIObject.GetComponent<UIMainController>();


		mainCtrl.updateCoinLabel(msg.ResPlayerProfile);

		

		if(msg.Award.EquipChipList!=null) {
			K0Util.instance.updatePlayerDataList("EquipChipList",msg.Award.EquipChipList);
		}
		if(msg.Award.EquipList!=null) {
			K0Util.instance.updatePlayerDataList("EquipList",msg.Award.EquipList);
		}
		if(msg.ResHeroList!=null) {
			K0Util.instance.updatePlayerDataList("HeroList",msg.ResHeroList);
		}
		// The loop bound comes from the request, so ResDungeonList must hold at least as many
		// entries as ids sent.
		for(int i=0;i<=dungeonIdList.Count-1;i++) {
			
			DungeonController dCtrl = homeCtrl.underTable[dDungeonList[i].Layer];
			
			DDungeon dData = (DDungeon)K0Util.instance.updatePlayerData("DungeonList",dDungeonList[i]);

			// Monster objects are named "m-" with a 1-based index, so MonsterIdx 0 finds "m-1".
			dCtrl.boxTrans = dCtrl.monsterRoot.FindChild("m-" + (dCtrl.data.MonsterIdx+1)).FindChild("walk1").FindChild("jinbiAnchor");
			
			dCtrl.destoryBox();
			dCtrl.clearHero();
			if(msg.AwardList!=null) {
				dCtrl.setData(dData);
			}
			// monsterTable is keyed from 1, so j+1 covers keys 1 to Count.
			for(int j=0;j<homeCtrl.underTable[dDungeonList[i].Layer].monsterTable.Count;j++) {
				homeCtrl.underTable[dDungeonList[i].Layer].monsterTable[j+1].dungeonData = dData;
			}
		}

		K0Util.instance.checkMessageExtension(msg);
		UIManager.waiting.hide();
	}
}
