/*
 * Switches the first cached dungeon in state 3 back to normal. sendMessage scans DungeonList and
 * posts one CHANGE_TO_NORMAL operation for the first match. The handler then merges the returned
 * city and dungeon into the robot's data. When no dungeon is in state 3, the component finishes
 * without posting.
 */
using System.Collections.Generic;
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using KLog = FennoDex.Log.Logger;


public class NormalDungeonComponent : RobotComponent
{
	public NormalDungeonComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		List<com.model.thrift.game.DDungeon> dungeonList = myRobot.variables ["DungeonList"] as List<com.model.thrift.game.DDungeon>;
		// With a null city nothing is posted, and this method does not set finished.
		if (city != null) {
			com.message.thrift.city.MDungeonOperation message = new com.message.thrift.city.MDungeonOperation ();
			message.OpType = com.message.thrift.city.MDungeonOperationConstants.CHANGE_TO_NORMAL;
			bool hasDungeon = false;
			foreach (com.model.thrift.game.DDungeon playerDungeon in dungeonList) {
				if (playerDungeon.State == 3) {
					message.DungeonId = playerDungeon.Id_I;
					myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
					hasDungeon = true;
					// Breaking after the first match means at most one request per call. For
					// example, with states [1,3,3] only the second dungeon's Id_I is sent.
					break;
				}
			}
			if (!hasDungeon) {
				finished = true;
			}
		} 
	}

	private void handleMessage(Thrift.Protocol.TBase msg){
		if (msg != null) {
			KLog.d ("NormalDungeon success.");
			com.message.thrift.city.MDungeonOperation message = msg as com.message.thrift.city.MDungeonOperation;
			com.model.thrift.game.DCity retCity = message.ResCity;
			com.model.thrift.game.DDungeon dungeon = message.ResDungeon;
			com.model.thrift.game.DCity player = myRobot.utils.updatePlayerData (retCity) as com.model.thrift.game.DCity;
			// The dungeon is merged into DungeonList only when the reply carries one; the city
			// merge above runs regardless.
			if(dungeon != null){
				com.model.thrift.game.DDungeon retDungeon = myRobot.utils.updatePlayerData ("DungeonList", dungeon) as com.model.thrift.game.DDungeon;
			}
			finished = true;
		} else {
			KLog.e ("MDungeonOperation error. Retry it again.");
			reset ();
		}
	}
}
