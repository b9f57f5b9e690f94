/*
 * Fights the enemy arena that PvpRandEnemyComponent stored under enemyArena, using two posts in
 * sequence. sendMessage sends a FIGHT operation while selfArena has challenges left. Its handler
 * fills the team with cached heroes up to five and sends a SUCCESS operation with that team. The
 * second handler stores the returned arena as the new selfArena and finishes. Both handlers call
 * reset on a null reply.
 */
using System;
using System.Collections.Generic;
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using KLog = FennoDex.Log.Logger;


using LuaUtil = FennoDex.Util.LuaUtil;

public class PvpFightComponent :RobotComponent
{
	public PvpFightComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		com.model.thrift.game.DPlayerProfile profile = myRobot.variables ["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;
		com.model.thrift.game.DArena arena = myRobot.variables ["selfArena"] as com.model.thrift.game.DArena;
		// Rank 1 sets finished but does not return, so the ChallentNum check below still runs and
		// can post a fight.
		if (arena.Ranking_K == 1) {
			finished = true;
		}
		// With no challenges left (0 or below), the component finishes without a request.
		if (arena.ChallentNum>0) {
			com.message.thrift.city.MArenaOperation message = new com.message.thrift.city.MArenaOperation();
			message.OpType = com.message.thrift.city.MArenaOperationConstants.FIGHT;
			com.model.thrift.game.DArena enemyArena = myRobot.variables ["enemyArena"] as com.model.thrift.game.DArena;
			message.ReArena = enemyArena;
			myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
		} else {
			finished = true;
		}
	}

	private void handleMessage(Thrift.Protocol.TBase msg){
		if (msg != null) {
			KLog.d("Pvp fight success");
			com.message.thrift.city.MArenaOperation message = msg as com.message.thrift.city.MArenaOperation;
			com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
			com.model.thrift.game.DPlayerProfile profile = myRobot.variables ["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;
			com.model.thrift.game.DArena arena = myRobot.variables ["selfArena"] as com.model.thrift.game.DArena;
			List< com.model.thrift.game.DHero> heroList = myRobot.variables["HeroList"] as List<com.model.thrift.game.DHero>;
			List< com.model.thrift.game.DHero> selfHeroList = arena.HeroList;
			// The check uses the cached selfArena, not data from the FIGHT reply.
			if(arena.ChallentNum > 0){
				// Heroes are appended in HeroList order until the team holds five. For example, a
				// team of 3 gains the first 2 cached heroes, while a team of 5 gains none.
				foreach(com.model.thrift.game.DHero hero in heroList){
					if(selfHeroList.Count<5){
						selfHeroList.Add(hero);
					} else{
						break;
					}
				}
				com.message.thrift.city.MArenaOperation sendMessage = new com.message.thrift.city.MArenaOperation();
				sendMessage.OpType = com.message.thrift.city.MArenaOperationConstants.SUCCESS;
				com.model.thrift.game.DArena enemyArena = myRobot.variables ["enemyArena"] as com.model.thrift.game.DArena;
				sendMessage.ReArena = enemyArena;
				sendMessage.HeroList = selfHeroList;
				// The reply to SUCCESS goes to shandleMessage, not back to this handler.
				myRobot.post (sendMessage, new HttpUtils.HandleMessage (shandleMessage));
			} else {
				finished = true;
			}
		} else {
			KLog.e (" MArenaOperation error. Retry it again.");
			reset ();
		}
	}

	private void shandleMessage(Thrift.Protocol.TBase msg){
		if (msg != null) {
			KLog.d ("Pvp success.");
			com.message.thrift.city.MArenaOperation message = msg as com.message.thrift.city.MArenaOperation;
			// The arena returned by SUCCESS replaces selfArena for later reads by the arena
			// components.
			LuaUtil.setValueWithKeyToDictionary(myRobot.variables,"selfArena",message.ReArena);
			finished = true;
		} else {
			KLog.e (" MArenaOperation error. Retry it again.");
			reset ();
		}
	}
	/// <summary>
	/// Descending Ranking_K comparison: returns -1 when left has the larger rank number, 1 when it
	/// has the smaller, and 0 on ties.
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
