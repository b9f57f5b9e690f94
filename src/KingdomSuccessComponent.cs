/*
 * Reports a won kingdom challenge. When the cached kingdom still has challenges left and an enemy
 * kingdom is stored in the application-wide variables, it posts a CHALLENGE_SUCCESS operation
 * carrying that enemy. The reply handler merges the returned kingdom and kingdom list into the
 * robot's data and then marks the component finished.
 */
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using KLog = FennoDex.Log.Logger;


public class KingdomSuccessComponent : RobotComponent
{
	public KingdomSuccessComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		com.model.thrift.game.DKingdom kingdom = myRobot.variables ["DKingdom"] as com.model.thrift.game.DKingdom;
		// A ChallengeNum of zero or below ends the component without posting anything.
		if (kingdom.ChallengeNum > 0) {
			com.message.thrift.city.MKingdomOperation message = new com.message.thrift.city.MKingdomOperation();
			message.OpType = com.message.thrift.city.MKingdomOperationConstants.CHALLENGE_SUCCESS;
			object value = null;
			// TryGetValue only tests for the key here. The indexed lookup below reads the entry
			// again, and the as-cast gives null if the stored object is not a DKingdom.
			bool success = FennoDex.Application.FennoDexApplication.Instance.Variables.TryGetValue("EnemyKingdom",  out value);
			if (success) {
				com.model.thrift.game.DKingdom temp = FennoDex.Application.FennoDexApplication.Instance.Variables ["EnemyKingdom"] as com.model.thrift.game.DKingdom;
				message.ResKingdom = temp;
				myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
			} else {
				finished = true;
			}
		} else {
			finished = true;
		}
	}

	private void handleMessage(Thrift.Protocol.TBase msg){
		if (msg != null) {
			KLog.d ("kingdom success.");
			com.message.thrift.city.MKingdomOperation message = msg as com.message.thrift.city.MKingdomOperation;
			// ResKingdom is merged only when the reply carries it, while the kingdom list update
			// runs for every non-null reply.
			if(message.ResKingdom!=null){
				myRobot.utils.updatePlayerData(message.ResKingdom);
			}
			myRobot.utils.updatePlayerDataList("KingdomList",message.ResKingdomList);
			finished = true;
		} else {
			KLog.e ("  MKingdomOperation error. Retry it again.");
			reset ();
		}
	}
}
