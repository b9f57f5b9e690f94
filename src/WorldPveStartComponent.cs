/*
 * Robot step that asks the server to start a world battle. It picks a team from the first heroes
 * in "HeroList", a level from "WorldLevelList" and a dungeon from "DungeonList", and posts
 * MEnterBattle for the robot's city. On a reply it updates the level and profile, then stores
 * "BattleStartTime" and "CurLevel" in variables for the finish step. A null reply resets the step
 * so it sends again.
 */
using System.Collections.Generic;
using com.message.thrift.battle;
using com.model.thrift.game;
using FennoDex.Log;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Network.Http;


/// <summary>
/// Battle start component.
/// </summary>
public class WorldPveStartComponent : RobotComponent
{
		/// <summary>
		/// 当前关卡信息
		/// </summary>
		protected DLevel lvData;
		/// <summary>
		/// 出征英雄
		/// </summary>
		protected List<string> teamList = new List<string>();

		public WorldPveStartComponent ()
		{
		}
	
		public override void sendMessage()
		{
				DCity dCity = this.myRobot.variables["DCity"] as DCity;
				DPlayerProfile dPlayerprofile = this.myRobot.variables["DPlayerProfile"] as DPlayerProfile;
				List<DLevel> worldLevelList = this.myRobot.variables["WorldLevelList"] as List<DLevel>;
				List<DHero> heroList = this.myRobot.variables["HeroList"] as List<DHero>;
				// teamList keeps its entries between sends, and this loop adds only while it holds
				// fewer than five. Example: with 8 heroes, the first send takes five and later
				// sends add none.
				foreach(DHero dHero in heroList)
				{
						if(teamList.Count < 5)
						{
								teamList.Add(dHero.Id_I);
						}
						else
						{
								break;
						}
				}
				if(dCity != null)
				{
						MEnterBattle msg = new MEnterBattle();
						msg.OpType = MEnterBattleConstants.ENTER_BATTLE_WORLD;
						// The loop does not break, so the last level in list order with LockState
						// 1 and FinishTimes 0 is chosen. If no level matches, LevelId stays unset.
						foreach(DLevel dLevel in worldLevelList)
						{
								UnityEngine.Debug.Log(dLevel.LockState);
								if(dLevel.LockState == 1 && dLevel.FinishTimes == 0)
								{
										msg.LevelId = dLevel.Id_I;
								}
						}
						msg.TeamList = teamList;
						msg.CityId = dCity.Id_I;
						List<DDungeon> dungeonList = this.myRobot.variables["DungeonList"] as List<DDungeon>;
						for(int i=0;i<dungeonList.Count;i++)
						{
								// The first dungeon whose ChallenageState is 0 is chosen; if there
								// is none, DungeonId stays unset.
								if(dungeonList[i].ChallenageState == 0)
								{
										msg.DungeonId = dungeonList[i].Id_I;
										break;
								}
						}
						this.myRobot.post(msg,new HttpUtils.HandleMessage(handleMessage));
				}
		}

		private void handleMessage(Thrift.Protocol.TBase msg)
		{
				if(msg != null)
				{
						Logger.d("enterBattle success.");
						MEnterBattle ret = msg as MEnterBattle;
						this.myRobot.utils.updatePlayerData("WorldLevelList",ret.ResLevel);
						lvData = ret.ResLevel;
						this.myRobot.utils.updatePlayerData (ret.ResPlayerProfile);
						// WorldPveFinishComponent reads these two entries back, so this step must
						// come before it in the component chain.
						LuaUtil.setValueWithStringKeyToDictionary(this.myRobot.variables,"BattleStartTime",FennoDexApplication.Instance.getGlobalTime());
						LuaUtil.setValueWithStringKeyToDictionary(this.myRobot.variables,"CurLevel",lvData.Id_I);
						finished = true;
				}
				else 
				{
						Logger.e("MEnterBattle error. Retry it again.");
						reset();
				}
		}
}
