/*
 * Requests dungeon info with diamonds for the first cached dungeon in state 2. The reply's city,
 * profile and dungeon are merged back into the robot's data. When no dungeon is in state 2, the
 * component finishes at once.
 */
using System.Collections.Generic;
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using KLog = FennoDex.Log.Logger;


public class ShunOpenDungeonComponent : RobotComponent
{
	public ShunOpenDungeonComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		List<com.model.thrift.game.DDungeon> dungeonList = myRobot.variables ["DungeonList"] as List<com.model.thrift.game.DDungeon>;
		// A null city skips the request and leaves finished unset.
		if (city != null) {
			com.message.thrift.city.MDungeonOperation message = new com.message.thrift.city.MDungeonOperation ();
			message.OpType = com.message.thrift.city.MDungeonOperationConstants.GET_DUMGEON_INFO;
			message.UseDiamond = true;
			message.CityId = city.Id_I;
			bool hasDungeon = false;
			foreach (com.model.thrift.game.DDungeon playerDungeon in dungeonList) {
				// This matches state 2, whereas NormalDungeonComponent looks for state 3. The
				// break limits each call to one request.
				if (playerDungeon.State == 2) {
					message.DungeonId = playerDungeon.Id_I;
					myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
					hasDungeon = true;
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
			KLog.d ("ShunDungeon success.");
			com.message.thrift.city.MDungeonOperation message = msg as com.message.thrift.city.MDungeonOperation;
			com.model.thrift.game.DCity retCity = message.ResCity;
			com.model.thrift.game.DDungeon dungeon = message.ResDungeon;
			com.model.thrift.game.DPlayerProfile profile = message.ResPlayerProfile;
			com.model.thrift.game.DCity player = myRobot.utils.updatePlayerData (retCity) as com.model.thrift.game.DCity;
			// Profile and dungeon are merged only when both are present; the city is merged for
			// every reply.
			if(dungeon!=null && profile != null){
				com.model.thrift.game.DPlayerProfile retProfile = myRobot.utils.updatePlayerData (profile) as com.model.thrift.game.DPlayerProfile;
				com.model.thrift.game.DDungeon retDungeon = myRobot.utils.updatePlayerData ("DungeonList", dungeon) as com.model.thrift.game.DDungeon;
			}
			finished = true;
		} else {
			KLog.e ("MDungeonOperation error. Retry it again.");
			reset ();
		}
	}
}
