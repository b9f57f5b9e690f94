/*
 * Sweeps one level once. onClick checks, in order, the star rule, remaining challenge times, power
 * against the level's Ap, and a prop-2 ticket in the bag, and stops at the first failure with an
 * error. startSweep then posts SWEEP_ONE. handleMessage writes the profiles, level, ticket and all
 * award lists to player data, and opens UICombatSweep with a dictionary whose key 1 holds gold,
 * kingdom exp and item ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.thrift.game;
using com.message.thrift.battle;
using com.model.bean.game.spec;


public class CombatSweepOneDelegate : FennoDex.Delegate.UIDelegate
{
	public UICombatLevelsController uiRootCtrl;
	private DLevel lvData;

	public void onClick(GameObject obj)
	{
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		DVip dvip  = FennoDexApplication.Instance.Variables["DVip"] as DVip;
		lvData = uiRootCtrl.lvData;
		ILevel spec = FennoDexApplication.getSpecItem<ILevel>(lvData.RefId);

		// Below VIP 10 a level needs three stars to sweep; VIP 10 and above skip the star check.
		if (dvip.VipLevel < 10 && lvData.Star < 3) {
			UIManager.Instance.popErrorDlg("ui.confirmDlg.error.level star is not enough");
			return;
		}

		if(lvData.ChallengeTimes<=0)
		{
			UIManager.Instance.popErrorDlg("ui.confirmDlg.error.challengeTimes is not enough");
			return;
		}

		if(playerProfile.CurPower<spec.Ap) {
			UIManager.Instance.popErrorDlg("ui.confirmDlg.error.power is not enough");
			return;
		}

		if(LuaUtil.getItemNumInBag("prop-2")<=0) 
		{
			UIManager.Instance.popErrorDlg("ui.confirmDla.confirm.sweepTicket is not enough");
			return;
		}
	
		startSweep();

		
	}

	private void startSweep() {
		DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
		HttpRequest req = HttpRequest.createInstance(typeof(MLevelOperation));
		req.HandleMessage =this.handleMessage;
		MLevelOperation data = req.RequestData as MLevelOperation;
		data.OpType = MLevelOperationConstants.SWEEP_ONE;
		data.CityId = city.Id_I;
		data.LevelId = lvData.Id_I;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}

	private void handleMessage(IRequest req) {
		MLevelOperation data = (object)MessageUtil.getResponseData (req) as MLevelOperation;

		// Key 1 holds the result of this single sweep, as UICombatSweep receives it.
		Dictionary<int, Dictionary<string,object>> dic = new Dictionary<int,Dictionary<string,object>>();
		dic.Add(1,new Dictionary<string, object>());
		// Only the first award entry is read, since one sweep yields one award.
		if(data.Award[0].BagProfile!=null) {
			K0Util.instance.updatePlayerData(data.Award[0].BagProfile);
		}
		if(data.PlayerProfile!=null) {
			K0Util.instance.updatePlayerData(data.PlayerProfile);
			GameObject WorldRoot = FennoDexApplication.Instance.Variables["WorldRoot"] as GameObject;
			WorldController worldCtrl = WorldRoot.GetComponent<WorldController>();
			worldCtrl.uiWorldController.setPower();
		}
		if(data.ResLevel!=null) {
			K0Util.instance.updatePlayerData("WorldLevelList",data.ResLevel);
			uiRootCtrl.curChallenageTimes.text = data.ResLevel.ChallengeTimes.ToString();
		}

		if(data.ResSweepTicket!=null) {
			K0Util.instance.updatePlayerData("PropList",data.ResSweepTicket);
			uiRootCtrl.sweepTicket.text = data.ResSweepTicket.PropNum.ToString();
			// Records one ticket used for the game statistics.
			K0.Native.GameDataStatistics.onUse("prop-2", 1);
		}
		
		if(data.ResHeroList != null) {

			K0Util.instance.updatePlayerDataList("HeroList",data.ResHeroList);

		}

		ILevel level = FennoDexApplication.getSpecItem<ILevel>(lvData.RefId);

		// Gold comes from the award's first resource; exp comes from the level spec, not the
		// reply.
		dic[1].Add("gold",data.Award[0].Res[0]);
		dic[1].Add("exp",level.KingdomExp);
		dic[1].Add("itemIdList",data.Award[0].AwardIdList);

		// Repeats the profile updates without null checks, after the checked calls above.
		K0Util.instance.updatePlayerData(data.Award[0].BagProfile);
		K0Util.instance.updatePlayerData(data.PlayerProfile);
		
		K0Util.instance.updatePlayerDataList("HeroBagList",data.Award[0].BagHeroList);
		K0Util.instance.updatePlayerDataList("HeroChipList",data.Award[0].HeroChipList);
		K0Util.instance.updatePlayerDataList("EquipList",data.Award[0].EquipList);
		K0Util.instance.updatePlayerDataList("EquipChipList",data.Award[0].EquipChipList);
		K0Util.instance.updatePlayerDataList("GemList",data.Award[0].GemList);
		K0Util.instance.updatePlayerDataList("MedicaList",data.Award[0].MedicaList);
		K0Util.instance.updatePlayerDataList("PropList",data.Award[0].PropList);
		K0Util.instance.checkMessageExtension(data);
		GameEvent e = LuaUtil.createGameEvent( "Game.PopUI" );
		e.Param.Add( "uiName" , "UICombatSweep" );
		e.Param.Add( "bundleName" , "World" );
		e.Param.Add( "param" , dic);
		EventManager.Instance.pushEvent(e,FennoDexApplication.Instance.gameObject);

		UIManager.waiting.hide();
	}
}
