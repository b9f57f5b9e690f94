/*
 * Runs one robot step that puts the last cached piece of equipment onto a matching hero from the
 * hero bag. sendMessage looks up the equipment spec and walks the heroes until one passes the job
 * and hand checks. It then posts an EXCHANGE_EQUIP request carrying the bag id. The chosen item is
 * kept in the equip field between the two calls, so handleMessage can remove it from EquipList
 * once the server replies.
 */
using System;
using System.Collections.Generic;
using FennoDex.Log;
using FennoDex.Util;
using Thrift.Protocol;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.message.thrift.city;
using UnityEngine;
using FennoDex.Application;


	public class EquipChangeComponent : RobotComponent
	{
		/// <summary>
		/// Set by sendMessage before posting and read by handleMessage, so it must survive until
		/// the reply arrives.
		/// </summary>
		protected DEquip equip;
		
		public EquipChangeComponent ()
		{
		}
		
		public override void sendMessage ()
		{
			DCity city = myRobot.variables["DCity"] as DCity;
			DPlayerProfile profile = myRobot.variables["DPlayerProfile"] as DPlayerProfile;
			DBag bag = myRobot.variables["DBag"] as DBag;
			List<DHero> heroList = myRobot.variables["HeroBagList"] as List<DHero>;
			List<DEquip> equipList = myRobot.variables["EquipList"] as List<DEquip>;
			if (null != city)
			{
				MHeroOperation operation = new MHeroOperation();
				operation.OpType = MHeroOperationConstants.EXCHANGE_EQUIP;
				// An empty equip list has nothing to change, so the component finishes.
				if (equipList.Count == 0)
				{
					finished = true;
					return;
				}
				// The index is Count - 1, so with 3 items the item at index 2 is chosen.
				int pos = Mathf.RoundToInt(equipList.Count - 1);//装备最后一件
				equip = equipList[pos];
				IEquip ie = FennoDexApplication.getSpecItem<IEquip>(equip.RefId);
				//找职业匹配英雄
				bool flag = false;
				foreach (DHero dhero in heroList)
				{
					IHero ihero = FennoDexApplication.getSpecItem<IHero>(dhero.RefId);
					// Heroes whose spec job differs from the equipment's job are skipped.
					if (ihero.Job == ie.Job)
					{
						// An equipment type of 1 never matches. Type 2 is skipped for heroes with
						// IsBothHands 1, and type 3 for heroes with IsBothHands 0.
						if((ihero.IsBothHands == 1 && ie.Type == 2) || ie.Type == 1)
						{
							continue;
						}
						if(ihero.IsBothHands == 0 && ie.Type == 3)
						{
							continue;
						}
						operation.HeroId = dhero.Id_I;
						operation.EquipId = equip.Id_I;
						flag = true;
						break;
					}
				}
				// No eligible hero finishes the step without a request.
				if (!flag)
				{
					finished = true;
					return;
				}
				operation.BagId = bag.Id_I;
				myRobot.post(operation, handleMessage);
			}
		}
		
		private void handleMessage (TBase msg)
		{
			if (msg != null)
			{
				Logger.d("equipChange success.");
				MHeroOperation operation = msg as MHeroOperation;
				// The bag and hero returned by the server replace the cached ones, and the
				// equipped item leaves the cached EquipList.
				myRobot.utils.updatePlayerData(operation.ResBag);
				myRobot.utils.updatePlayerData("HeroList", operation.ResHero);
				myRobot.utils.removePlayerData("EquipList", equip);
				finished = true;
			}
			else{
				Logger.e("MHeroOperation error. Retry it again.");
				// A null reply calls reset instead of finishing.
				reset();
			}
		}

	}
