/*
 * Reports a finished sky battle. While the profile still has SkyChallengeTimes left, it posts
 * FINISH_BATTLE for the last skyland with LockState 1. The handler merges every reward part of the
 * reply's Award into the robot's data: bag, profile, heroes, chips, equipment, gems, medicine and
 * props. It also merges any updated sky level.
 */
using System.Collections.Generic;
using UnityEngine;
using KLog = FennoDex.Log.Logger;
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using LuaUtil = FennoDex.Util.LuaUtil;
using ICSharpCode.SharpZipLib.Zip;


public class SkyPveFinishComponent : RobotComponent
{
	protected com.model.thrift.game.DLevel lvData;
	protected List<string> teamList = new List<string>();
	public SkyPveFinishComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		com.model.thrift.game.DPlayerProfile profile = myRobot.variables ["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;

		List<com.model.thrift.game.DSkyland> skyLvlist = myRobot.variables ["SkyLevelList"] as List<com.model.thrift.game.DSkyland>;
		// Zero or fewer challenge times end the component before any request is made.
		if (profile.SkyChallengeTimes <= 0) {
			finished = true;
			return;
		}
		if (city != null) {
			com.message.thrift.city.MSkyland message = new com.message.thrift.city.MSkyland ();
			message.OpType = com.message.thrift.city.MSkylandConstants.FINISH_BATTLE;
			// The loop does not break, so the last skyland with LockState 1 wins; for example,
			// unlocked entries at indexes 0 and 2 send the one at index 2. If none match,
			// SkylandId is not assigned.
			foreach (com.model.thrift.game.DSkyland skyland in skyLvlist) {
				if (skyland.LockState == 1) {
					message.SkylandId =skyland.Id_I;
				}
			}
			// RoundToInt(2) is 2, so Difficulty is always 3.
			message.Difficulty = Mathf.RoundToInt (2)+1;
			message.CityId = city.Id_I;
			myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
		} 
	}
	
	private void handleMessage(Thrift.Protocol.TBase msg){
		if (msg != null) {
			KLog.d ("SkyFinishBattle success.");
			com.message.thrift.city.MSkyland message = msg as com.message.thrift.city.MSkyland;
			// Each Award part goes to the update helper that matches its shape: the bag and
			// profile as single objects, and the rest as lists keyed by their variable name.
			myRobot.utils.updatePlayerData (message.Award.BagProfile);
			myRobot.utils.updatePlayerData(message.Award.PlayerProfile);
			myRobot.utils.updatePlayerDataList("HeroBagList",message.Award.BagHeroList);
			myRobot.utils.updatePlayerDataList("HeroChipList",message.Award.HeroChipList);
			myRobot.utils.updatePlayerDataList("EquipList",message.Award.EquipList);
			myRobot.utils.updatePlayerDataList("EquipChipList",message.Award.EquipChipList);
			myRobot.utils.updatePlayerDataList("GemList",message.Award.GemList);
			myRobot.utils.updatePlayerDataList("MedicaList",message.Award.MedicaList);
			myRobot.utils.updatePlayerDataList("PropList",message.Award.PropList);
			if(message.ResSkyLevel != null){
				myRobot.utils.updatePlayerData("SkyLevelList",message.ResSkyLevel);
			}
			finished = true;
		} else {
			KLog.e ("MSkyland error. Retry it again.");
			reset ();
		}
	}
}
