/*
 * Speeds up a building with diamonds. sendMessage picks the first cached building in state 3 and
 * posts a GETSTATE request for it with UseDiamond set. The handler merges the returned city,
 * profile and building into the robot's data. Without such a building, the component finishes
 * without a request.
 */
using System.Collections.Generic;
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using KLog = FennoDex.Log.Logger;


public class ShunBuildingComponent:RobotComponent
{
	public ShunBuildingComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		com.model.thrift.game.DPlayerProfile profile = myRobot.variables ["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;
		List<com.model.thrift.game.DBuilding> buildingList = myRobot.variables ["BuildingList"] as List<com.model.thrift.game.DBuilding>;
		// A null city skips the request, and finished is not set in that case.
		if (city != null) {
			com.message.thrift.city.MBuildingOperation message = new com.message.thrift.city.MBuildingOperation ();
			message.OpType = com.message.thrift.city.MBuildingOperationConstants.GETSTATE;
			message.CityId = city.Id_I;
			message.UseDiamond = true;
			bool hasBuilding = false;
			foreach (com.model.thrift.game.DBuilding playerBuilding in buildingList) {
				// Only the first building in state 3 is sent. For example, states [3,2,3] send the
				// first building and the loop stops.
				if (playerBuilding.State == 3) {
					message.BuildingId = playerBuilding.Id_I;
					myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
					hasBuilding = true;
					break;
				}
			}
			// No match means nothing was posted, so the component ends here.
			if (hasBuilding == false) {
				finished = true;
			}
		}
	}
	
	private void handleMessage(Thrift.Protocol.TBase msg){
		if (msg != null) {
			KLog.d ("CreatBuilding success.");
			com.message.thrift.city.MBuildingOperation message = msg as com.message.thrift.city.MBuildingOperation;
			com.model.thrift.game.DCity retCity = message.ResCity;
			com.model.thrift.game.DBuilding building = message.ResBuilding;
			com.model.thrift.game.DPlayerProfile profile = message.ResPlayerProfile;
			myRobot.utils.updatePlayerData(retCity);
			// Profile and building are merged only as a pair; the city is merged for every
			// non-null reply.
			if(building != null && profile != null){
				myRobot.utils.updatePlayerData (profile);
				myRobot.utils.updatePlayerData ("BuildingList", building);
			}
			finished = true;
		} else {
			KLog.e ("MBuildingOperation error. Retry it again.");
			reset ();
		}
	}
}
