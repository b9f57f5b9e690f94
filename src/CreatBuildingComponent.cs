/*
 * Runs one robot step that asks the server to create a building-2 in the player's city, then
 * writes the reply back into the robot's cached variables. sendMessage reads the city, profile and
 * building list from myRobot.variables. It ends the step early when that building already exists,
 * when a building is in state 2, when the city slot type is 4, or when resources fall short.
 * Otherwise it posts an MBuildingOperation with handleMessage as the callback, which sets finished
 * once the reply is stored.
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
using FennoDex.Application;



	public class CreatBuildingComponent : RobotComponent
	{
		public CreatBuildingComponent ()
		{
		}
		
		public override void sendMessage ()
		{
			DCity city = myRobot.variables["DCity"] as DCity;
			DPlayerProfile profile = myRobot.variables["DPlayerProfile"] as DPlayerProfile;
			List<DBuilding> buildingList = myRobot.variables["BuildingList"] as List<DBuilding>;
			// Every cached building is checked. The SlotType test sits inside this loop, so it is
			// only evaluated when the list has at least one building.
			foreach (DBuilding building_temp in buildingList)
			{
				if (building_temp.RefId.Equals ("building-2"))
				{
					finished = true;
					return;
				}
				if (building_temp.State == 2 || city.SlotType == 4)
				{
					finished = true;
					return;
				}
			}
			IBuilding building = FennoDexApplication.getSpecItem<IBuilding>("building-1");
			// Only the first resource is compared, against the first price of the building-1 spec.
			// For example, 300 held against a price of 500 ends the step without a request.
			if (profile.CurRes[0] < building.BuildPrice[0])
			{
				finished = true;
				return;
			}
			if (null != city)
			{
				MBuildingOperation operation = new MBuildingOperation();
				operation.BuildingRefId = "building-2";// 商铺
				operation.OpType = MBuildingOperationConstants.CREATE;
				operation.CityId = city.Id_I;
				// Mathf.Round(0f) is 0, so choice is 0 whatever the BuffList length.
				int choice = (int)(Mathf.Round(0f) * building.BuffList.Length);
				operation.Choice = choice;
				myRobot.post(operation, handleMessage);
			}
		}
		
		private void handleMessage (TBase msg)
		{
			if (msg != null)
			{
				Logger.d("CreatBuilding begin.");
				MBuildingOperation operation = msg as MBuildingOperation;
				DCity city = operation.ResCity;
				DBuilding building = operation.ResBuilding;
				DPlayerProfile profile = operation.ResPlayerProfile;
				// The returned city is written back unconditionally. Profile and building are
				// written only when both came back non-null.
				DCity city_2 = myRobot.utils.updatePlayerData(city) as DCity;
				if (null != building && null != profile)
				{
					DPlayerProfile profile_2 = myRobot.utils.updatePlayerData(profile) as DPlayerProfile;
					DBuilding building_2 = myRobot.utils.updatePlayerData("BuildingList", building) as DBuilding;
				}
				finished = true;
			}
			else{
				Logger.e("MDungeonOperation error. Retry it again.");
				// A null reply does not set finished; reset is called instead.
				reset();
			}
		}

	}
