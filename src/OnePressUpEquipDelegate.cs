/*
 * Upgrades a piece of equipment through a one-press request after checking the cost locally.
 * onClick derives the equipment's level and reads the next level's price and gem cost from the
 * level-up spec. It stops with an error dialog at the first failed check; otherwise it posts
 * EQUIP_UP_FOR_ONEPRESSS. handleHttpMessage merges the returned gems, player, hero, equipment and
 * city into the shared data, then refreshes the main UI and the equipment panel.
 */
using UnityEngine;
using System.Collections.Generic;
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;

public class OnePressUpEquipDelegate : UIDelegate {
	
	public GameObject uiRoot;
	private UIEquipDetailController rootCtrl;
	
	public OnePressUpEquipDelegate() {}
	
	public void onClick(GameObject obj){
		rootCtrl = uiRoot.GetComponent<UIEquipDetailController>();
		
		com.model.thrift.global.DGlobalProfile global = FennoDexApplication.Instance.Variables["DGlobalProfile"] as com.model.thrift.global.DGlobalProfile;
		com.model.thrift.game.DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;
		com.model.thrift.game.DEquip eq = rootCtrl.equipData;
		com.model.bean.game.spec.IEquip equipSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquip>(eq.RefId);
		// For example, Level 5 with EquipQualityLimit 20 and Quality 2 gives level 45, so the spec
		// looked up next is keyed "46".
		int level = eq.Level + global.EquipQualityLimit * eq.Quality;
		List<com.model.thrift.game.DGem> list = FennoDexApplication.Instance.Variables ["GemList"] as List<com.model.thrift.game.DGem>;
		
		com.model.bean.game.spec.IEquipLevelUp itemSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquipLevelUp>((level + 1).ToString());
		int[] currencys = itemSpec.ReinforcementPrice;
		string[] consumeProps = itemSpec.ConsumeProp;
		int gemCount = 0;
		com.model.thrift.game.DGem gem = null;
		for (int i = 0; i < consumeProps.Length; i++) {
			if (!consumeProps[i].Equals("null")) {
				// Each non-"null" entry has the form id, 'X', count. With several entries,
				// gemCount comes from the last one and gem holds the last owned match found.
				string[] gemIds = consumeProps[i].Split(new char[] {'X'});
				string gemId = gemIds[0];
				gemCount = int.Parse(gemIds[1]);
				com.model.bean.game.spec.IGem gemSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IGem>(gemId);
				for (int j = 0; j < list.Count; j++) {
					if (list[j].RefId.Equals(gemSpec.Id)) {
						gem = list[j];
						break;
					}
				}
			}
		}
		// The checks run in this order, and each shows its own error and returns: level cap, gem
		// owned, gem count, gold in CurRes[0], player level, hero level.
		if (level >= equipSpec.ReinforcementUpMax) {
			UIManager.Instance.popErrorDlg("ui.equipLv.not.more.than.upLimit");
			return;
		}            
		if (gem == null) {
			UIManager.Instance.popErrorDlg("ui.have.no.this.gem");
			return;
		}
		if (gem.GemNum < gemCount) {
			UIManager.Instance.popErrorDlg("ui.have.no.enough.this.gem");
			return;
		}
		if (player.CurRes [0] < currencys [0]) {
			UIManager.Instance.popErrorDlg("ui.have.no.enough.up.gold");
			return;
		}
		if (level >= player.Level) {
			UIManager.Instance.popErrorDlg("ui.equipLv.not.more.than.player");
			return;
		}
		if (level >= rootCtrl.heroData.Level) {
			UIManager.Instance.popErrorDlg("ui.equipLv.not.more.than.hero");
			return;
		}


		DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
		DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
	
		HttpRequest req = HttpRequest.createInstance(typeof(MEquipOperation));
		req.HandleMessage = new RequestCallback(handleHttpMessage);
		MEquipOperation op = req.RequestData as MEquipOperation;
		op.OpType = MEquipOperationConstants.EQUIP_UP_FOR_ONEPRESSS;
		// The server receives the whole equipment record along with the city, bag and hero ids.
		op.ResEquip = rootCtrl.equipData;
		op.CityId = city.Id_I;
		op.BagId= bag.Id_I;
		op.HeroId = rootCtrl.equipData.HeroId;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
		
	}
	
	private void handleHttpMessage (IRequest req) {
		MEquipOperation re = MessageUtil.getResponseData (req) as MEquipOperation;
		if (re.ResGemList != null) {
			K0Util.instance.updatePlayerDataList ("GemList", re.ResGemList);
			List<DGem> gems = FennoDexApplication.Instance.Variables ["GemList"] as List<DGem>;
			for (int i = 0; i < gems.Count; i++) {
				// Stored gems that are not in the returned list are removed from GemList.
				if (!re.ResGemList.Contains(gems[i])) {
					K0Util.instance.removePlayerData ("GemList", gems[i]);
				}
			}
		}
		if (re.ResPlayerProfile != null) {
			K0Util.instance.updatePlayerData (re.ResPlayerProfile);
			// 装备强化成功刷新玩家金币和战斗力
			var mainAttach = UIManager.Instance.uiMainAttach;
			var mainUI = mainAttach.FindChild("MainUI");
			UIMainController uiMainCtrl = mainUI.GetComponent<UIMainController>();	
			uiMainCtrl.updateRes ();
		}

		if (re.ResHero != null) {
			K0Util.instance.updatePlayerData ("HeroList", re.ResHero);
			// The panel's equipment is replaced by the entry with the matching Id_I in the
			// returned hero's Equip, so later refreshes show the upgraded values.
			rootCtrl.heroData = re.ResHero;

			for (int i = 0; i < re.ResHero.Equip.Count; i++) {
				if (re.ResHero.Equip[i].Id_I.Equals(rootCtrl.equipData.Id_I)){
					rootCtrl.equipData = re.ResHero.Equip[i];
					break;
				}
			}
		}

		// Without a returned hero, the returned equipment is written to EquipList instead.
		if (re.ResHero == null) {
			K0Util.instance.updatePlayerData ("EquipList", re.ResEquip);
		}
		K0Util.instance.updatePlayerData (re.ResCity);
		// 更新数据和页面
		UIMainController.Instance.SetGoldAndDiamondAndFriend();
		K0Util.instance.checkMessageExtension (re);
		// 强化成功，显示属性
		UIManager.waiting.hide();
		// These refresh calls run after waiting.hide and read the heroData and equipData set
		// above.
		rootCtrl.showAttribute();
		rootCtrl.refreshIconLv();
		rootCtrl.refreshButton();
		rootCtrl.setEquipIconQhLvAnimator();
		rootCtrl.setEquipOneAttributeAnimator();
		rootCtrl.refreshRemind();
		rootCtrl.refreshEquipNameColor();
		
	}
}
