/*
 * Buys more arena challenges through a BUY_ARENA VIP operation when the cached selfArena exists
 * and its ChallentNum is below zero. The handler merges the returned VIP data and profile, then
 * replaces selfArena with the reply's arena. With no selfArena entry, or with a count of zero or
 * more, the component finishes without a request.
 */
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using KLog = FennoDex.Log.Logger;

using LuaUtil = FennoDex.Util.LuaUtil;

public class PvpChallentNumComponent :RobotComponent
{
	public PvpChallentNumComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		if (myRobot.variables.ContainsKey ("selfArena")) {
			com.model.thrift.game.DArena arena = myRobot.variables ["selfArena"] as com.model.thrift.game.DArena;
			// Only a negative ChallentNum triggers the purchase; a count of 0 finishes directly.
			if (arena.ChallentNum <0){
				com.message.thrift.city.MVipOperation message = new com.message.thrift.city.MVipOperation ();
				message.OpType = com.message.thrift.city.MVipOperationConstants.BUY_ARENA;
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
			KLog.d ("PvpBuy success.");
			com.message.thrift.city.MVipOperation message = msg as com.message.thrift.city.MVipOperation;
			// All three updates depend on ResArena being present, so a reply without it also
			// leaves the VIP data and profile untouched.
			if(message.ResArena!=null){
				myRobot.utils.updatePlayerData (message.ResVipData);
				myRobot.utils.updatePlayerData(message.ResPlayerProfile);
				LuaUtil.setValueWithKeyToDictionary(myRobot.variables,"selfArena",message.ResArena);

			}
			finished = true;
		} else {
			KLog.e (" MVipOperation error. Retry it again.");
			reset ();
		}
	}
	/// <summary>
	/// Orders arenas by Ranking_K from highest to lowest; for example, a rank of 7 sorts before a
	/// rank of 3.
	/// </summary>
	private int comPare(com.model.thrift.game.DArena left, com.model.thrift.game.DArena right)
	{
		if (left.Ranking_K > right.Ranking_K)
			return -1;
		if (left.Ranking_K < right.Ranking_K)
			return 1;
		return 0;
	}
}
