/*
 * Opens the next dungeon slot once the player has cleared every dungeon they own. It compares the
 * cached dungeon count with the city's FinishDungeonLayer and, when they match, posts an
 * OPEN_NEW_DUMGEON request for the next position. The handler merges the returned city, profile
 * and new dungeon into the robot's data before finishing.
 */
using System.Collections.Generic;
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using KLog = FennoDex.Log.Logger;


public class OpenDungeonComponent : RobotComponent
{
	public OpenDungeonComponent ()
	{

	}
	
	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		List<com.model.thrift.game.DDungeon> dungeonList = myRobot.variables ["DungeonList"] as List<com.model.thrift.game.DDungeon>;
		com.model.thrift.game.DPlayerProfile profile = myRobot.variables ["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;
		// The spec key is the owned dungeon count plus one, as a string; for example, 3 owned
		// dungeons look up "4". This lookup runs before the city null check.
		com.model.bean.game.spec.IDungeonTime benefit = FennoDex.Application.FennoDexApplication.getSpecItem<com.model.bean.game.spec.IDungeonTime>((dungeonList.Count + 1).ToString());
		if (city != null) {
			// A new slot is requested only when the count equals the finished layer count. For
			// example, 3 dungeons with FinishDungeonLayer 3 post a request, while
			// FinishDungeonLayer 2 finishes at once.
			if(dungeonList.Count == city.FinishDungeonLayer){
				com.message.thrift.city.MDungeonOperation message = new com.message.thrift.city.MDungeonOperation ();
				message.OpType = com.message.thrift.city.MDungeonOperationConstants.OPEN_NEW_DUMGEON;
				message.CityId = city.Id_I;
				// Pos is set to the current count, which as a zero-based index is the slot after
				// the existing ones; for example, 3 dungeons give Pos 3.
				message.Pos = dungeonList.Count;
				myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
			}else{
				finished = true;
			}
		} 
	}

	private void handleMessage(Thrift.Protocol.TBase msg){
		if (msg != null) {
			KLog.d ("CreatDungeon success.");
			com.message.thrift.city.MDungeonOperation message = msg as com.message.thrift.city.MDungeonOperation;
			com.model.thrift.game.DCity retCity = message.ResCity;
			com.model.thrift.game.DDungeon dungeon = message.ResDungeon;
			com.model.thrift.game.DPlayerProfile profile = message.ResPlayerProfile;
			com.model.thrift.game.DCity player = myRobot.utils.updatePlayerData (retCity) as com.model.thrift.game.DCity;
			// Profile and dungeon are merged only when both came back; the city merge above runs
			// either way.
			if(dungeon!=null && profile != null){
				com.model.thrift.game.DPlayerProfile retProfile = myRobot.utils.updatePlayerData (profile) as com.model.thrift.game.DPlayerProfile;
				com.model.thrift.game.DDungeon retDungeon = myRobot.utils.updatePlayerData ("DungeonList", dungeon) as com.model.thrift.game.DDungeon;
			}
			finished = true;
		} else {
			KLog.e ("MDungeonOperationConstants.OPEN_NEW_DUMGEON error. Retry it again.");
			reset ();
		}
	}
}
