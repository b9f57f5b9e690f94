/*
 * Asks the server for random arena opponents and picks one entry of the returned ReArenaList at
 * random. It stores that entry as enemyArena and the reply's own arena as selfArena, for the fight
 * components to read. An empty or missing list leaves both entries unchanged, and the component
 * still finishes.
 */
using System;
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using KLog = FennoDex.Log.Logger;

using UnityEngine;
using LuaUtil = FennoDex.Util.LuaUtil;

public class PvpRandEnemyComponent :RobotComponent
{
	public PvpRandEnemyComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		if (myRobot.variables.ContainsKey ("selfArena")) {
			com.model.thrift.game.DArena arena = myRobot.variables ["selfArena"] as com.model.thrift.game.DArena;
			// Rank 1 sets finished, yet the request below is still posted whenever the city is not
			// null.
			if (arena.Ranking_K == 1) {
				finished = true;
			}
		}
		if (city != null) {
			com.message.thrift.city.MArenaOperation message = new com.message.thrift.city.MArenaOperation ();
			message.OpType = com.message.thrift.city.MArenaOperationConstants.RANDOM_ENEMY;
			myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
		}
	}

	private void handleMessage(Thrift.Protocol.TBase msg){
		if (msg != null) {
			KLog.d ("PvpRandEnemy success.");
			com.message.thrift.city.MArenaOperation message = msg as com.message.thrift.city.MArenaOperation;
			// The count check keeps Random.Range(0, Count) from being called with an empty range.
			// Its integer form excludes the upper bound, so for 4 entries ran is 0 to 3.
			if(message.ReArenaList != null && message.ReArenaList.Count > 0){
				// Takes a random entry of the list.
				int ran = UnityEngine.Random.Range (0, message.ReArenaList.Count);
				com.model.thrift.game.DArena enemyArena = message.ReArenaList[ran];
				// TenArenaList is sorted by descending Ranking_K through comPare. The chosen enemy
				// comes from ReArenaList, not from this sorted list.
				message.TenArenaList.Sort (new Comparison<com.model.thrift.game.DArena> (comPare));
				LuaUtil.setValueWithKeyToDictionary(myRobot.variables,"enemyArena",enemyArena);
				LuaUtil.setValueWithKeyToDictionary(myRobot.variables,"selfArena",message.ReArena);

				// Prints the chosen enemy's Ranking_K through the error-level logger.
				KLog.e(" enemyArena"+enemyArena.Ranking_K.ToString());
			}
			finished = true;
		} else {
			KLog.e (" MArenaOperation error. Retry it again.");
			reset ();
		}
	}
	private int comPare(com.model.thrift.game.DArena left, com.model.thrift.game.DArena right)
	{
		if (left.Ranking_K > right.Ranking_K)
			return -1;
		if (left.Ranking_K < right.Ranking_K)
			return 1;
		return 0;
	}
}
