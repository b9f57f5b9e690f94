/*
 * Runs one robot step that asks the server for a new enemy kingdom. It posts a REFRUSH_ENEMY_KING
 * request when a city is cached. The returned kingdom is stored under EnemyKingdom in the
 * application-wide Variables rather than in the robot's own variables.
 */
using FennoDex.Log;
using FennoDex.Util;
using Thrift.Protocol;
using com.model.bean.game.spec;
using com.model.thrift.game;
using UnityEngine;
using com.message.thrift.city;
using FennoDex.Application;


	public class KingdomRandEnemyComponent : RobotComponent
	{
		public KingdomRandEnemyComponent ()
		{
		}
		
		public override void sendMessage ()
		{
			DCity city = myRobot.variables["DCity"] as DCity;
			// With no cached city, no request is posted.
			if (null != city)
			{
				MKingdomOperation operation = new MKingdomOperation();
				operation.OpType = MKingdomOperationConstants.REFRUSH_ENEMY_KING;
				myRobot.post(operation, handleMessage);
			}
		}
		
		private void handleMessage (TBase msg)
		{
			if (msg != null)
			{
				Logger.d("kingdomRandEnemy success.");
				MKingdomOperation operation = msg as MKingdomOperation;
				// The value is stored through LuaUtil, keyed by the string EnemyKingdom.
				LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "EnemyKingdom",
				                                         operation.ResKingdom);
				finished = true;
			}
			else{
				Logger.e("  MKingdomOperation error. Retry it again.");
				reset();
			}
		}
		
		/// <summary>
		/// Orders arenas by descending Ranking_K: left 10 against right 3 gives -1, so the higher
		/// ranking sorts first.
		/// </summary>
		private int comPare(DArena left, DArena right) {
			if (left.Ranking_K > right.Ranking_K) {
				return -1;
			} else if (left.Ranking_K < right.Ranking_K) {
				return 1;
			}
			return 0;
		}

	}
