/*
 * Runs one robot step that moves the first hero from the hero bag into a bed of the first cached
 * building. sendMessage picks the bed from how many heroes that building already holds and posts a
 * HEROTOBUILDING request. handleMessage moves the hero from HeroBagList to HeroList and stores the
 * returned building and city. The hero field carries the chosen hero between the two calls.
 */
using System.Collections.Generic;
using FennoDex.Log;
using FennoDex.Util;
using Thrift.Protocol;
using com.model.bean.game.spec;
using com.model.thrift.game;
using UnityEngine;
using FennoDex.UI;
using com.message.thrift.city;


	public class HeroToBuildingComponent : RobotComponent
	{
		/// <summary>
		/// Next bed index, taken from the first building's occupant count.
		/// </summary>
		private int bedNum;
		/// <summary>
		/// Kept so handleMessage moves the same hero that was sent.
		/// </summary>
		private DHero hero;
		public HeroToBuildingComponent ()
		{
		}
		
		/// <summary>
		/// Always sends the first hero in the bag; an empty bag list ends the step without a request.
		/// </summary>
		public override void sendMessage ()
		{
			DCity city = myRobot.variables["DCity"] as DCity;
			List<DBuilding> buildingList = myRobot.variables["BuildingList"] as List<DBuilding>;
			List<DHero> heroBagList = myRobot.variables["HeroBagList"] as List<DHero>;
			DPlayerProfile profile = myRobot.variables["DPlayerProfile"] as DPlayerProfile;
			if (heroBagList.Count == 0)
			{
				finished = true;
				return;
			}
			hero = heroBagList[0];
			if (null != city)
			{
				MHeroOperation operation = new MHeroOperation();
				operation.OpType = MHeroOperationConstants.HEROTOBUILDING;
				operation.CityId = city.Id_I;
				// Pos is the last index of the cached building list: 3 buildings give 2.
				operation.Pos = buildingList.Count - 1;
				// With beds 0 and 1 taken, bedNum is 2, the next bed.
				bedNum = buildingList[0].StayHero.Count;
				//酒馆没床铺或床铺已满
				if (buildingList[0].StayHero.ContainsKey(bedNum) || bedNum >= 5)
				{
					finished = true;
				}
				else
				{
					operation.BedPos = bedNum;
					operation.ResHero = hero;
					myRobot.post (operation, handleMessage);
				}
			}
		}
		
		private void handleMessage (TBase msg)
		{
			if (msg != null)
			{
				Logger.d("heroToBuilding success.");
				MHeroOperation operation = msg as MHeroOperation;
				myRobot.utils.removePlayerData("HeroBagList", hero);
				// The cached copy is the hero as sent; the server's ResHero is not read.
				myRobot.utils.updatePlayerData("HeroList", hero);//缓存添加第一个出栈的英雄
				myRobot.utils.updatePlayerData("BuildingList", operation.ResBuilding);
				myRobot.utils.updatePlayerData(operation.ResCity);
				finished = true;
			}
			else{
				Logger.e("heroToBuilding error. Retry it again.");
				// A null reply calls reset instead of finishing.
				reset();
			}
		}

	}
