/*
 * Opens a sky level. It posts OPEN_SKYLEVEL for the last skyland with LockState 1, together with
 * the cached bag's id. The handler merges any returned sky level into SkyLevelList before
 * finishing.
 */
using System.Collections.Generic;
using UnityEngine;
using KLog = FennoDex.Log.Logger;
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using LuaUtil = FennoDex.Util.LuaUtil;
using ICSharpCode.SharpZipLib.Zip;


public class SkyPveStartComponent : RobotComponent
{
	protected com.model.thrift.game.DLevel lvData;
	protected List<string> teamList = new List<string>();
	public SkyPveStartComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		com.model.thrift.game.DBag bag = myRobot.variables ["DBag"] as com.model.thrift.game.DBag;
		List<com.model.thrift.game.DSkyland> skyLvlist = myRobot.variables ["SkyLevelList"] as List<com.model.thrift.game.DSkyland>;
		// A null city posts nothing and does not set finished.
		if (city != null) {
			com.message.thrift.city.MSkyland message = new com.message.thrift.city.MSkyland ();
			message.OpType = com.message.thrift.city.MSkylandConstants.OPEN_SKYLEVEL;
			// Without a break, the last skyland with LockState 1 is the one sent, the same choice
			// SkyPveFinishComponent makes.
			foreach (com.model.thrift.game.DSkyland skyland in skyLvlist) {
				if (skyland.LockState == 1) {
					message.SkylandId =skyland.Id_I;
				}
			}
			message.BagId = bag.Id_I;
			myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
		} 
	}
	
	private void handleMessage(Thrift.Protocol.TBase msg){
		if (msg != null) {
			KLog.d ("enterBattle success.");
			com.message.thrift.city.MSkyland message = msg as com.message.thrift.city.MSkyland;
			// A reply without ResSkyLevel still finishes the component.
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
