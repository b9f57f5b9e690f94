/*
 * Sweeps the current combat level ten times in one request. onClick reads the VIP, player and
 * level data from the application's Variables and runs five checks. It stops at the first check
 * that fails and shows an error dialog. Only when every check passes does startSweep post an
 * MLevelOperation and show the waiting indicator. handleMessage then applies the ten per-run
 * awards and the level, ticket and hero results. It builds a per-run summary keyed 1 to 10, pops
 * the UICombatSweep view with it and hides the waiting indicator.
 */
using System.Collections.Generic;
using com.message.thrift.battle;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class CombatSweepTenDelegate : UIDelegate
{
	public UICombatLevelsController uiRootCtrl;
	/// <summary>
	/// Level record of the current screen, copied from uiRootCtrl in onClick and startSweep.
	/// handleMessage reads it again to look up the level spec for each run's experience entry, so
	/// it must still hold the swept level when the reply arrives.
	/// </summary>
	private DLevel lvData;

	public void onClick(GameObject obj)
	{	
		//校验发起扫荡的条件
		//vip等级不能发起扫荡10次是certain=0;
		//vip<10,前置关卡星级=3
		//发起扫荡时，所需体力值= 前置关卡消耗体力值x10
		
		DPlayerProfile p=FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		var vip=FennoDexApplication.Instance.Variables["DVip"] as DVip;
		// The VIP spec is looked up by the VIP level turned into a string; for example, level 5
		// gives the key "5".
		IVip vipData=FennoDexApplication.getSpecItem<IVip>(vip.VipLevel.ToString());
		lvData=uiRootCtrl.lvData;
		ILevel ListData=FennoDexApplication.getSpecItem<ILevel>(lvData.RefId);
		// The checks run in this order and the first failure wins: the VIP flag, then the star
		// rating below VIP 10, then remaining challenge times, then power, then the item count.
		if (vipData.CanSweepTen==0) 
		{
			UIManager.Instance.popErrorDlg("ui.confirmDlg.error.vip level is not enough");
			return;
		}
		else if(vip.VipLevel<10 && lvData.Star<3)
		{
			UIManager.Instance.popErrorDlg("ui.confirmDlg.error.level star is not enough");
			return;
		}
		else if (lvData.ChallengeTimes<10) 
		{
			UIManager.Instance.popErrorDlg("ui.confirmDlg.error.challengeTimes is not enough");
			return;
		}
		else if(p.CurPower<ListData.Ap*10)
		{
			UIManager.Instance.popErrorDlg("ui.confirmDlg.error.power is not enough");
			return;
		}
		else if (LuaUtil.getItemNumInBag("prop-2")<10) 
		{
			UIManager.Instance.popErrorDlg("ui.confirmDla.confirm.sweepTicket is not enough");
			return;
		}

		startSweep();
	}

	private void startSweep()
	{	
	
		var cityData=FennoDexApplication.Instance.Variables["DCity"] as DCity;
		// Re-read so the request targets the level currently held by uiRootCtrl.
		lvData=uiRootCtrl.lvData;
		var req = HttpRequest.createInstance(typeof(MLevelOperation));
		// The reply arrives through handleMessage, which also hides the waiting indicator shown at
		// the end of this method.
		req.HandleMessage = new RequestCallback(handleMessage);
		MLevelOperation _requestData = req.RequestData as MLevelOperation;
		_requestData.OpType = MLevelOperationConstants.SWEEP_TEN;
		_requestData.CityId = cityData.Id_I;
		_requestData.LevelId = lvData.Id_I;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}
	private void handleMessage(IRequest req)
	{
		MLevelOperation resp = MessageUtil.getResponseData (req) as MLevelOperation;
		ILevel ListData=FennoDexApplication.getSpecItem<ILevel>(lvData.RefId);
		Dictionary<int, Dictionary<string, object>> sweepDic = new Dictionary<int, Dictionary<string, object>> ();
		// Summary keys run from 1 to 10 while the reply's Award entries are indexed from 0, so run
		// i reads Award[i-1]. The loop expects ten award entries.
		for (int i = 1; i<=10; i++) 
		{
			sweepDic.Add(i, new Dictionary<string,object>());
			if (resp.Award[i-1].BagProfile!=null) 
			{
				K0Util.instance.updatePlayerData(resp.Award[i-1].BagProfile);
			}
			// Each run's summary keeps its gold from Res at the GOLD index, the level spec's
			// KingdomExp (the same value for every run) and that run's AwardIdList.
			sweepDic [i].Add ("gold", resp.Award[i-1].Res[(int)ResourceType.GOLD]);
			sweepDic [i].Add ("exp", ListData.KingdomExp);
			sweepDic [i].Add ("itemIdList", resp.Award[i-1].AwardIdList);
			K0Util.instance.updatePlayerData(resp.Award[i-1].BagProfile);
			K0Util.instance.updatePlayerData(resp.Award[i-1].PlayerProfile);
			K0Util.instance.updatePlayerDataList("HeroBagList",resp.Award[i-1].BagHeroList);
			K0Util.instance.updatePlayerDataList("HeroChipList",resp.Award[i-1].HeroChipList);
			K0Util.instance.updatePlayerDataList("EquipList",resp.Award[i-1].EquipList);
			K0Util.instance.updatePlayerDataList("EquipChipList",resp.Award[i-1].EquipChipList);
			K0Util.instance.updatePlayerDataList("GemList",resp.Award[i-1].GemList);
			K0Util.instance.updatePlayerDataList("MedicaList",resp.Award[i-1].MedicaList);
			K0Util.instance.updatePlayerDataList("PropList",resp.Award[i-1].PropList);
		}
		
		// A top-level profile also triggers a power redraw on the world UI, reached through the
		// WorldController on the WorldRoot object.
		if (resp.PlayerProfile!=null) 
		{
			K0Util.instance.updatePlayerData(resp.PlayerProfile);
			GameObject homeRoot=FennoDexApplication.Instance.Variables["WorldRoot"] as GameObject;
			WorldController worldController=homeRoot.GetComponent<WorldController>();
			worldController.uiWorldController.setPower();
		}
		if (resp.ResLevel!=null) {
			K0Util.instance.updatePlayerData("WorldLevelList",resp.ResLevel);
			// The challenge-times label shows the server's returned value, not a local
			// subtraction.
			uiRootCtrl.curChallenageTimes.text=resp.ResLevel.ChallengeTimes.ToString();
		}
		if (resp.ResSweepTicket!=null) {
			K0Util.instance.updatePlayerData("PropList",resp.ResSweepTicket);
			uiRootCtrl.sweepTicket.text=resp.ResSweepTicket.PropNum.ToString();
            // The statistics call records ten units of prop-2, one for each run of the sweep.
            K0.Native.GameDataStatistics.onUse("prop-2", 10);
		}
		if (resp.ResHeroList != null) {
			K0Util.instance.updatePlayerDataList("HeroList",resp.ResHeroList);
		}
		
		// 检查属性是否发生变化
		K0Util.instance.checkMessageExtension(resp);
		//弹出UISweep界面 拿到传来的数据
		GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
		e.Param.Add("uiName", "UICombatSweep");
		e.Param.Add("bundleName", "World");
		// The per-run summary dictionary is passed to the popped view as its param entry.
		e.Param.Add("param",sweepDic);
		EventManager.Instance.pushEvent(e,FennoDexApplication.Instance.gameObject);
		UIManager.waiting.hide();
	}
}
