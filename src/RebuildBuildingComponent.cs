/*
 * Creates a building from the fixed spec entry building-1 when the player can pay for it. It
 * compares the first resource in the cached profile with the spec's first build price, then posts
 * a CREATE request with a randomly chosen buff index. The handler merges the returned city,
 * profile and building into the robot's data.
 */
using System;
using KLog = FennoDex.Log.Logger;
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using LuaUtil = FennoDex.Util.LuaUtil;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class RebuildBuildingComponent : RobotComponent
{
	public RebuildBuildingComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		com.model.thrift.game.DPlayerProfile profile = myRobot.variables ["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;
		com.model.bean.game.spec.IBuilding building = FennoDex.Application.FennoDexApplication.getSpecItem<com.model.bean.game.spec.IBuilding>("building-1");
		// Only resource index 0 is checked. For example, CurRes[0] of 80 against BuildPrice[0] of
		// 100 finishes at once, while 100 or more proceeds.
		if (profile.CurRes [0] < building.BuildPrice [0]) {
			finished = true;
			return;
		}
		// With a null city nothing is posted, and this method leaves finished unset.
		if (city != null) {
			com.message.thrift.city.MBuildingOperation message = new com.message.thrift.city.MBuildingOperation ();
			message.BuildingRefId = "building-1";
			message.OpType = com.message.thrift.city.MBuildingOperationConstants.CREATE;
			message.CityId = city.Id_I;
			// Integer Random.Range excludes the maximum, so Choice is a BuffList index; for three
			// buffs it is 0 to 2.
			int i = UnityEngine.Random.Range(0,building.BuffList.Length);
			message.Choice = i;
			myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
		} 
	}
	
	private void handleMessage(Thrift.Protocol.TBase msg){
		if (msg != null) {
			KLog.d ("CreatBuilding success.");
			com.message.thrift.city.MBuildingOperation message = msg as com.message.thrift.city.MBuildingOperation;
			com.model.thrift.game.DCity retCity = message.ResCity;
			com.model.thrift.game.DBuilding building = message.ResBuilding;
			com.model.thrift.game.DPlayerProfile profile = message.ResPlayerProfile;
			com.model.thrift.game.DCity player = myRobot.utils.updatePlayerData (retCity) as com.model.thrift.game.DCity;
			// Profile and building are merged only as a pair; the city merge runs for every
			// non-null reply.
			if(building!=null && profile != null){
				com.model.thrift.game.DPlayerProfile retProfile = myRobot.utils.updatePlayerData (profile) as com.model.thrift.game.DPlayerProfile;
				com.model.thrift.game.DBuilding retbuilding = myRobot.utils.updatePlayerData ("BuildingList", building) as com.model.thrift.game.DBuilding;
			}
			finished = true;
		} else {
			KLog.e ("MBuildingOperation error. Retry it again.");
			reset ();
		}
	}
}
