/*
 * Runs one robot step that collects rewards from dungeons whose fight state is 2. sendMessage
 * gathers the ids of every cached dungeon that has heroes and that state, then sends them all in a
 * single COLLECT_REWARD request. An empty id list finishes the step without posting. handleMessage
 * then refreshes the cached dungeon list, profile, equipment chips and equipment from the reply
 * before setting finished.
 */
using System.Collections.Generic;
using FennoDex.Log;
using FennoDex.Util;
using Thrift.Protocol;
using com.model.bean.game.spec;
using com.model.thrift.game;
using UnityEngine;
using com.message.thrift.city;


	public class DungeonCollectComponent : RobotComponent
	{
		public DungeonCollectComponent ()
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
				operation.OpType = MDungeonOperationConstants.COLLECT_REWARD;
				List<string> dungeonIdList = new List<string> ();
				foreach (DDungeon dungeon in dungeonList)
				{
					// Both conditions must hold: a dungeon in state 2 with no heroes is not
					// collected.
					if(dungeon.Heros.Count != 0 && dungeon.FightState == 2)
					{
						dungeonIdList.Add(dungeon.Id_I);
					}
				}
				if (dungeonIdList.Count == 0)
				{
					finished = true;
					return;
				}
				operation.DungeonIdList = dungeonIdList;
				myRobot.post(operation, handleMessage);
			}
		}
		
		private void handleMessage (TBase msg)
		{
			if (msg != null)
			{
				Logger.d("dungeonCollect success.");
				MDungeonOperation operation = msg as MDungeonOperation;
				List<DDungeon> dungeonList = operation.ResDungeonList;
				DPlayerProfile profile = operation.ResPlayerProfile;
				// Dungeons and profile are replaced together, only when both came back.
				if (null != dungeonList && null != profile)
				{
					myRobot.utils.updatePlayerDataList("DungeonList", dungeonList);
					myRobot.utils.updatePlayerData(profile);
				}
				// Award chips and equipment are merged independently; each list is applied only
				// when the server sent it.
				if (null != operation.Award.EquipChipList)
				{
					myRobot.utils.updatePlayerDataList("EquipChipList", operation.Award.EquipChipList);
				}
				if (null != operation.Award.EquipList)
				{
					myRobot.utils.updatePlayerDataList("EquipList", operation.Award.EquipList);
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
