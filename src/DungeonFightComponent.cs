/*
 * Runs one robot step that starts a fight in the first cached dungeon that has heroes and fight
 * state 0. sendMessage posts a single START_FIGHT request for that dungeon. When no dungeon
 * qualifies, it sets finished directly. handleMessage writes the returned dungeon, city and
 * profile back into myRobot's cached data, then finishes.
 */
using System.Collections.Generic;
using FennoDex.Log;
using FennoDex.Util;
using Thrift.Protocol;
using com.model.bean.game.spec;
using com.model.thrift.game;
using UnityEngine;
using com.message.thrift.city;


	public class DungeonFightComponent : RobotComponent
	{
		public DungeonFightComponent ()
		{
		}
		
		public override void sendMessage ()
		{
			DCity city = myRobot.variables["DCity"] as DCity;
			DPlayerProfile profile = myRobot.variables["DPlayerProfile"] as DPlayerProfile;
			List<DHero> heroList = myRobot.variables["HeroList"] as List<DHero>;
			List<DDungeon> dungeonList = myRobot.variables["DungeonList"] as List<DDungeon>;
			if (null != city)
			{
				MDungeonOperation operation = new MDungeonOperation();
				operation.OpType = MDungeonOperationConstants.START_FIGHT;
				bool isOverDungeon = false;
				// Only the first matching dungeon is sent; the break stops the scan so one step
				// posts at most one request.
				foreach (DDungeon dungeon in dungeonList)
				{
					//dungeonState == 0找副本未打状态
					if(dungeon.Heros.Count != 0 && dungeon.FightState == 0)
					{
						operation.DungeonId = dungeon.Id_I;
						// Mathf.Round(2f) is 2, so the monster index is fixed at 2.
						operation.MonsterIdx = (int)Mathf.Round(2f);
						operation.CityId = city.Id_I;
						myRobot.post(operation, handleMessage);
						isOverDungeon = true;
						break;
					}
				}
				if (!isOverDungeon)
				{
					finished = true;
				}
			}
		}
		
		private void handleMessage (TBase msg)
		{
			if (msg != null)
			{
				Logger.d("dungeonFight success.");
				MDungeonOperation operation = msg as MDungeonOperation;
				DCity city = operation.ResCity;
				DDungeon dungeon = operation.ResDungeon;
				DPlayerProfile profile = operation.ResPlayerProfile;
				// The three values are written only when all three are present; otherwise nothing
				// is cached, but the step still finishes.
				if (null != dungeon && null != city && null != profile)
				{
					myRobot.utils.updatePlayerData("DungeonList", dungeon);
					myRobot.utils.updatePlayerData(city);
					myRobot.utils.updatePlayerData(profile);
				}
				finished = true;
			}
			else{
				Logger.e("MDungeonOperation error. Retry it again.");
				// A null reply calls reset instead of finishing.
				reset();
			}
		}

	}
