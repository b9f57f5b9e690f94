/*
 * Sends a request to take a hero out of its dungeon team and refreshes dungeon and hero data from
 * the reply. onClick finds the hero through a hero info panel or, if there is none, through the
 * underground panel's hero table. It posts LEAVE_DUNGEON_TEAM only while the hero's dungeon is in
 * the UNDERGROUND state. handleMessage stores the returned records, updates the home screen's
 * layer views and closes or refreshes the panel that started the request.
 */
using System;
using System.Security;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using UnityEngine;
using com.message.thrift.city;
using com.message.thrift.login;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;

public class LeaveDungeonTeamDelegate : UIDelegate {
	public GameObject uiRoot;
	// heroInfoTopLeft reference
	private UIHeroInfoController ctrl;
	// underInfoTopLeft reference
	private UIUndergroundInfoController underCtrl;
	// hero need old dungeon ID
	private DHero heroData;
	private DDungeon dungeonData;
	private string dungeonHeroName;

	public LeaveDungeonTeamDelegate() {}

	public void onClick(GameObject obj){
		ctrl = uiRoot.GetComponent<UIHeroInfoController>();
		if (ctrl == null) {
			// The parent object's name is the hero's 1-based position in heroDataTable, so the
			// name "1" reads entry 0.
			dungeonHeroName = obj.transform.parent.name;
			underCtrl = uiRoot.GetComponent<UIUndergroundInfoController>();
			if(underCtrl.data.FightState != ItemState.UNDERGROUND || underCtrl.heroDataTable.Count==0) {  // If the map is having a battle, you can not operate
				return;
			}
			else {
				heroData = underCtrl.heroDataTable[int.Parse(dungeonHeroName)-1].data;
			}
		}
		else {
			heroData = ctrl.HeroData;
		}

		// DungeonId is the string "null" or empty when the hero is in no dungeon.
		if (!heroData.DungeonId.Equals ("null")&&!heroData.DungeonId.Equals(string.Empty)) {
			List<DDungeon> dungeonList = FennoDexApplication.Instance.Variables ["DungeonList"] as List<DDungeon>;
			foreach (DDungeon dungeon in dungeonList) {
				if (dungeon.Id_I.Equals (heroData.DungeonId)) {
					dungeonData = dungeon;
					break;
				}
			}
			if(dungeonData.FightState == ItemState.UNDERGROUND){
				HttpRequest request = HttpRequest.createInstance (typeof(MDungeonOperation));
				request.HandleMessage = new RequestCallback (handleMessage);
				MDungeonOperation dungeonOp = request.RequestData as MDungeonOperation;
				dungeonOp.OpType = MDungeonOperationConstants.LEAVE_DUNGEON_TEAM;
				dungeonOp.DungeonId = dungeonData.Id_I;
				dungeonOp.HeroId = heroData.Id_I;
				HttpTransport.Instance.post (request);
				UIManager.waiting.show();
			} 
			else {
				// A dungeon in any other state is not left; the player sees a notice instead.
				UIManager.Instance.popConfirmDlg ("ui.hero.Fight.In.Dungeons",null,null,"CommonConfirm-2");
			}
		}
		else {
			UIManager.Instance.popErrorDlg("ui.confirm.error.hero.not.in.dungeon");
		}
	}

	/** 处理离开地下城队伍服务器端返回结果  */
	private void handleMessage(IRequest req){
		MDungeonOperation op =  MessageUtil.getResponseData(req) as MDungeonOperation;
		if (op.ResDungeon != null) {
			DDungeon dungeonData = op.ResDungeon;
			K0Util.instance.updatePlayerData("DungeonList", op.ResDungeon);
			GameObject myHomeObj = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
			HomeController hc = myHomeObj.GetComponent<HomeController>();
			hc.underTable[dungeonData.Layer].setData(dungeonData);
			// monsterTable is read with keys 1 through Count, and each monster view is pointed at
			// the new dungeon data.
			for (int i = 0; i < hc.underTable[dungeonData.Layer].monsterTable.Count; i++) {
				hc.underTable[dungeonData.Layer].monsterTable[i+1].dungeonData = dungeonData;
			}
		}
		if (op.ResHero != null) {
			K0Util.instance.updatePlayerData("HeroList", op.ResHero);
		}
		
		K0Util.instance.checkMessageExtension(op);
		UIManager.waiting.hide();

		/**隐藏底部层*/
		if(ctrl != null && ctrl.isDungeonClick){
			UIManager.Instance.popUI(1, false);
		}
		// underCtrl is set only by clicks from the underground panel, and it receives the dungeon
		// from the reply.
		if(underCtrl != null){
			underCtrl.dungeonInfo(op.ResDungeon);
		}
	}
}
