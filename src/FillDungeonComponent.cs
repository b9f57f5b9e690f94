/*
 * Runs one robot step that places idle heroes into dungeons. When the city already has 5 or more
 * fight dungeons, an error dialog is shown and the method returns. Otherwise, each hero that has a
 * home but no dungeon is paired with the first dungeon holding fewer than 5 heroes, and a
 * FILL_DUNGEON request is posted. handleMessage stores the returned dungeon and hero list, then
 * finishes.
 */
using System;
using System.Collections.Generic;
using FennoDex.Log;
using FennoDex.Util;
using Thrift.Protocol;
using com.model.bean.game.spec;
using com.model.thrift.game;
using UnityEngine;
using com.message.thrift.city;
using FennoDex.UI;


	public class FillDungeonComponent : RobotComponent
	{
		public FillDungeonComponent ()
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
				// This early return shows the dialog but does not set finished.
				if (city.FightDungeon.Count >= 5)
				{
					UIManager.Instance.popErrorDlg("over dungeonFight ");
					return;
				}
				MDungeonOperation operation = new MDungeonOperation();
				operation.OpType = MDungeonOperationConstants.FILL_DUNGEON;
				bool isOverHero = false;
				// The break below leaves only the dungeon loop. Every qualifying hero therefore
				// triggers its own post, each passing the same operation object with updated
				// fields.
				for (int i = 0; i < heroList.Count; i ++){
					// A hero qualifies only with a non-empty HomeId and an empty DungeonId.
					if (!heroList[i].HomeId.Equals(string.Empty) && heroList[i].DungeonId.Equals(string.Empty))
					{
						foreach (DDungeon dungeon in dungeonList)
						{
							// Dungeon capacity is read from the cached list, which changes only
							// when a reply arrives.
							if (dungeon.Heros.Count < 5)
							{
								List<string> heroIdList = new List<string> ();
								heroIdList.Add (heroList [i].Id_I);
								operation.DungeonId = dungeon.Id_I;
								operation.HeroIdList = heroIdList;
								myRobot.post (operation, handleMessage);
								isOverHero = true;
								break;
							}
						}
					}
				}
				// When no hero qualified, the step finishes without a request.
				if (!isOverHero)
				{
					finished = true;
				}
			}
		}
		
		private void handleMessage (TBase msg)
		{
			if (msg != null)
			{
				Logger.d("fillDungeon success.");
				MDungeonOperation operation = msg as MDungeonOperation;
				// Cache updates need both the dungeon and the hero list in the reply.
				if (null != operation.ResDungeon && null != operation.ResHeroList)
				{
					myRobot.utils.updatePlayerData("DungeonList", operation.ResDungeon);
					myRobot.utils.updatePlayerDataList("HeroList", operation.ResHeroList);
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
