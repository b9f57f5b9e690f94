/*
 * Reports a won battle to the server and shows the matching success UI. handleInvoke reads the
 * battle controller, the hero list and the team from the shared application variables, stores each
 * team hero's record and the player's experience and level, then picks one of three senders by
 * battle type: world, king or arena. Each sender fills one HTTP request, registers its own
 * handler, posts it and shows the waiting indicator. Each handler merges the response into the
 * player data, pushes a Game.PopUI event naming a success UI and hides the indicator. The world
 * handler also hands the values stored in handleInvoke to its UI, so they must be captured before
 * any request is posted.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;

using com.message.thrift.city;
using com.message.thrift.battle;
using com.model.thrift.game;
using com.model.bean.game.spec;


public class CombatSuccessedAction : TimingAction
{
	private BattleController battleCtrl;

	/// <summary>
	/// Copied as plain values in handleInvoke, so profile updates merged from the response cannot
	/// change them; passed to the world success UI as PrePlayerExp.
	/// </summary>
	private double prePlayerExp;

	private int prePlayerLevel;

	private List<String> teamList = new List<String> ();

	/// <summary>
	/// Team slot key mapped to the hero's DHero as found in HeroList at invoke time; given to the
	/// world success UI as PreTeamList.
	/// </summary>
	private Dictionary<String, DHero> preTeamList = new Dictionary<string, DHero> ();

	public override void execute (IEvent e)
	{
		base.execute (e);
	}

	protected override void handleInvoke ()
	{
		AudioManager.instance.stopMusic();
		GameObject BattleRoot= FennoDexApplication.Instance.Variables ["BattleRoot"] as GameObject;
		battleCtrl = BattleRoot.GetComponent<BattleController> ();
		IList heroList = FennoDexApplication.Instance.Variables ["HeroList"] as IList;
		AudioManager.instance.stopMusic();
		// The team step is optional: without a "team" variable, preTeamList stays empty and
		// BattleHeroList is not written.
		if (FennoDexApplication.Instance.Variables.ContainsKey ("team")) {
			Dictionary<String, String> playerTeam = FennoDexApplication.Instance.Variables ["team"] as Dictionary<String, String>;
			List<DHero> heroDataList = new List<DHero>();
			foreach(String key in playerTeam.Keys){
				String heroId = playerTeam[key];
				this.teamList.Add(heroId);
				// The as cast leaves heroData null if the found value is not a DHero, and that
				// null is still stored in both collections.
				DHero heroData = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroId) as DHero;
				LuaUtil.setValueWithStringKeyToDictionary(this.preTeamList, key, heroData);
				heroDataList.Add(heroData);
			}
			// BattleHeroList is replaced with the heroes in the order the team dictionary
			// enumerates its keys.
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "BattleHeroList", heroDataList);
		}
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		this.prePlayerExp = playerProfile.CurExp;
		this.prePlayerLevel = playerProfile.Level;
		// Any other battle type sends no request and shows no success UI; base.handleInvoke still
		// runs.
		switch(battleCtrl.battleType){
			case BattleType.BT_PVE_WORLD: battleWorldFinish(); break;
			case BattleType.BT_PVE_KING: battleKingFinish(); break;
			case BattleType.BT_PVP_ARENA: battlePVPFinish(); break;
			default : break;
		}
		// Runs right after posting, so it does not wait for the server's response.
		base.handleInvoke ();
	}

	private void battleWorldFinish(){
		BattlePVEWorldController battleWorldCtrl = battleCtrl as BattlePVEWorldController;
		Dictionary<String, double> teamCurHpMap = new Dictionary<string, double>();
		Dictionary<String, double> teamCurMpMap = new Dictionary<string, double>();
		foreach(BattleHeroController hero in battleWorldCtrl.teamList){
			// HP and MP are sent as ratios, curBattle[2] over getBattleProperty(3) and
			// curBattle[3] over getBattleProperty(4); for example 450 over 600 gives 0.75.
			double hp = hero.curBattle[2]/hero.getBattleProperty(3);
			// Dictionary.Add throws ArgumentException if two team heroes share an Id_I.
			teamCurHpMap.Add(hero.data.Id_I, hp);
			double mp = hero.curBattle[3]/hero.getBattleProperty(4);
			teamCurMpMap.Add(hero.data.Id_I, mp);	
		}
		DCity cityData = FennoDexApplication.Instance.Variables ["DCity"] as DCity;
		HttpRequest httpReq = HttpRequest.createInstance(typeof(MFinishBattle));
		httpReq.HandleMessage = new RequestCallback(handleWorldMessage);
		// RequestData is cast to MFinishBattle and filled in place, so every field must be set
		// before post.
		MFinishBattle msg = httpReq.RequestData as MFinishBattle;
		msg.OpType = MFinishBattleConstants.COMBAT_SUCCESSED;
		msg.StartTime = battleCtrl.battleStartTime;
		msg.EndTime = battleCtrl.battleEndTime;
		msg.TeamHpMap = teamCurHpMap;
		msg.TeamMpMap = teamCurMpMap;
		msg.CityId = cityData.Id_I;
		msg.LevelId = battleWorldCtrl.levelData.Id_I;
		msg.Star = battleWorldCtrl.star;
		HttpTransport.Instance.post (httpReq);
		// Hidden again at the end of handleWorldMessage.
		UIManager.waiting.show ();
	}

	private void battleKingFinish(){
		HttpRequest httpReq = HttpRequest.createInstance (typeof(MKingdomOperation));
		httpReq.HandleMessage = new RequestCallback (handleKingMessage);
		MKingdomOperation msg = httpReq.RequestData as MKingdomOperation;
		msg.OpType = MKingdomOperationConstants.COMPETITION_SUCCESS;
		DKingdom enemyKingdom = FennoDexApplication.Instance.Variables ["EnemyKingdom"] as DKingdom;
		msg.EnemyId = enemyKingdom.Id_I;
		// The (int) unboxing throws unless KingBattleDifficulty holds a boxed int.
		msg.Difficulty = (int)FennoDexApplication.Instance.Variables ["KingBattleDifficulty"];
		HttpTransport.Instance.post (httpReq);
		UIManager.waiting.show ();
	}

	private void battlePVPFinish(){
		HttpRequest httpReq = HttpRequest.createInstance(typeof(MArenaOperation));
		// The arena response is handled by handleHttpMessage.
		httpReq.HandleMessage = new RequestCallback(handleHttpMessage);
		MArenaOperation msg = httpReq.RequestData as MArenaOperation;
		msg.OpType = MArenaOperationConstants.SUCCESS;
		DArena enemyArena = FennoDexApplication.Instance.Variables ["enemyArena"] as DArena;
		List<DHero> selfHeroList = FennoDexApplication.Instance.Variables ["selfPvpHeroList"] as List<DHero>;
		msg.ReArena = enemyArena;
		msg.HeroList = selfHeroList;
		HttpTransport.Instance.post(httpReq);
		UIManager.waiting.show();
	}

	private void handleHttpMessage(IRequest req){
		MArenaOperation msg = MessageUtil.getResponseData(req) as MArenaOperation;
		if (msg.ReArena != null) {
			FennoDexApplication.Instance.Variables["selfArena"] = msg.ReArena;
		}
		// ReArenaList is appended to TenArenaList, the combined list is sorted by comPare and
		// stored as RandEnemyList; skipped entirely when ReArenaList is null.
		if (msg.ReArenaList != null) {
			foreach(DArena arena in msg.ReArenaList) {
				msg.TenArenaList.Add(arena);
			}
			msg.TenArenaList.Sort(comPare);
			LuaUtil.setValueWithKeyToDictionary(FennoDexApplication.Instance.Variables, "RandEnemyList", msg.TenArenaList);
		}
		GameEvent e;
		// param stays empty here but is still passed, so the arena UI always receives a
		// dictionary.
		Dictionary<string, object> param = new Dictionary<string, object>();
		if (msg.ResPlayerProfile != null) {
			K0Util.instance.updatePlayerData(msg.ResPlayerProfile);
		}
		e = LuaUtil.createGameEvent ("Game.PopUI");
		e.Param.Add("uiName", "UIPVPCombatSuccess");
		e.Param.Add("bundleName", "Battle");
		e.Param.Add("param", param);
		EventManager.Instance.pushEvent (e, FennoDexApplication.Instance.gameObject);
		K0Util.instance.checkMessageExtension (msg);
		UIManager.waiting.hide ();
	}

	/// <summary>
	/// Orders higher Ranking_K first: left 12 and right 5 returns -1, so 12 sorts before 5.
	/// </summary>
	private int comPare(DArena left, DArena right){
		if (left.Ranking_K > right.Ranking_K) {
			return -1;
		}else if(left.Ranking_K < right.Ranking_K){
			return 1;
		}
		return 0;
	}



	private void handleWorldMessage(IRequest req){
		BattlePVEWorldController battleWorldCtrl = battleCtrl as BattlePVEWorldController;
		// Reports completion of the level spec id to native statistics before the response is
		// read.
		K0.Native.GameDataStatistics.onCompleted (battleWorldCtrl.levelSpec.Id);
		AudioManager.instance.stopSound (battleCtrl.gameObject);
		MFinishBattle msg = MessageUtil.getResponseData (req) as MFinishBattle;
		Dictionary<string, object> param = new Dictionary<string, object>();
		if (msg.Award != null) {
			// Only the first Res entry is passed as gold, and only when the list exists and is
			// non-empty.
			if(msg.Award.Res!=null && msg.Award.Res.Count>0) {
				param.Add("gold" ,msg.Award.Res[0]);
			}
			param.Add("kexp", msg.Award.KingExp);
			param.Add("itemIdList", msg.Award.AwardIdList);
			// The award lists are merged only when Award is present; HeroList is merged from
			// ResHeroList here and again below.
			K0Util.instance.updatePlayerData(msg.Award.BagProfile);
			K0Util.instance.updatePlayerData(msg.Award.PlayerProfile);
			K0Util.instance.updatePlayerDataList("HeroList", msg.ResHeroList);
			K0Util.instance.updatePlayerDataList("HeroBagList", msg.Award.BagHeroList);
			K0Util.instance.updatePlayerDataList("HeroChipList", msg.Award.HeroChipList);
			K0Util.instance.updatePlayerDataList("EquipList", msg.Award.EquipList);
			K0Util.instance.updatePlayerDataList("EquipChipList", msg.Award.EquipChipList);
			K0Util.instance.updatePlayerDataList("GemList", msg.Award.GemList);
			K0Util.instance.updatePlayerDataList("MedicaList", msg.Award.MedicaList);
			K0Util.instance.updatePlayerDataList("PropList", msg.Award.PropList);
		}
		if (msg.CityProfile != null) {
			K0Util.instance.updatePlayerData (msg.CityProfile);
		}
		if (msg.ResPlayerProfile != null) {
			K0Util.instance.updatePlayerData (msg.ResPlayerProfile);
		}
		if (msg.ResSkyLevel != null) {
			K0Util.instance.updatePlayerData("SkyLevelList", msg.ResSkyLevel);
		}
		if (msg.ResHeroList != null) {
			K0Util.instance.updatePlayerDataList("HeroList", msg.ResHeroList);
		}

		// Every returned level whose spec has Difficulty 1 and FinishTimes 0 writes
		// NextUnlockedLevel, so with several matches the last one in list order wins.
		if (msg.ResLevelList != null) {
			K0Util.instance.updatePlayerDataList("WorldLevelList", msg.ResLevelList);
			foreach(DLevel item in msg.ResLevelList){
				ILevel levelSpec = FennoDexApplication.getSpecItem<ILevel>(item.RefId);
				if(levelSpec.Difficulty == 1 && item.FinishTimes == 0){
					LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "NextUnlockedLevel", levelSpec.Id);
				}
			}
		}
		if (msg.ResDungeon != null) {
			K0Util.instance.updatePlayerData("DungeonList", msg.ResDungeon);
		}
		K0Util.instance.checkMessageExtension (msg);

		GameEvent e;
		e = LuaUtil.createGameEvent ("Game.PopUI");
		e.Param.Add("uiName", "UICombatSuccess");
		e.Param.Add("bundleName", "Battle");
		// The values stored in handleInvoke join the award entries in the same param dictionary.
		param.Add("PreTeamList", this.preTeamList);
		param.Add("PrePlayerExp", this.prePlayerExp);
		param.Add("PrePlayerLevel", this.prePlayerLevel);
		e.Param.Add("param", param);
		// Pushed on the battle controller's object, whereas the arena and king handlers push on
		// the application object.
		EventManager.Instance.pushEvent (e, battleCtrl.gameObject);
		UIManager.waiting.hide ();
	}

	private void handleKingMessage(IRequest req){
		GameObject BattleRoot = FennoDexApplication.Instance.Variables ["BattleRoot"] as GameObject;
		MKingdomOperation msg = MessageUtil.getResponseData (req) as MKingdomOperation;
		if (msg.ResKingdom != null) {
			K0Util.instance.updatePlayerData (msg.ResKingdom);
		}
		if (msg.ResPlayerProfile != null) {
			K0Util.instance.updatePlayerData (msg.ResPlayerProfile);
		}
		if (msg.ResEnemyKings != null) {
			List<DKingdom> resKings = msg.ResEnemyKings;
			// Sorts by KingFighting ascending; equal values return 0.
			resKings.Sort(this.ListCompare);
			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "RandEnemyKings", resKings);
			// RandEnemyVips is written only when enemy kings are returned.
			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "RandEnemyVips", msg.ResVipLvList);
		}
		K0Util.instance.checkMessageExtension (msg);

		GameEvent e;
		e = LuaUtil.createGameEvent ("Game.PopUI");
		e.Param.Add("uiName", "UIKingCombatSuccess");
		e.Param.Add("bundleName", "Battle");
		EventManager.Instance.pushEvent (e, FennoDexApplication.Instance.gameObject);
		UIManager.waiting.hide ();
	}

	/// <summary>
	/// For example, left 300 and right 800 returns -1, placing 300 first.
	/// </summary>
	protected int ListCompare(DKingdom left, DKingdom right){
		if (left.KingFighting > right.KingFighting) {
			return 1;
		}else if (left.KingFighting < right.KingFighting) {
			return -1;
		}
		return 0;
	}

}
