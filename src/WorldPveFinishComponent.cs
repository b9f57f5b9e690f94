/*
 * Robot step that reports a world battle as won with three stars. It reads the level id and start
 * time stored under "CurLevel" and "BattleStartTime", uses the current global time as the end
 * time, and sends the first five heroes of "HeroList" (or fewer) with hp and mp of 1 each. The
 * reply's awards, levels, city, profile, heroes and dungeon are written back through utils and the
 * step finishes. A null reply resets the step so it sends again. An earlier step must have stored
 * both keys, or the lookups below throw.
 */
using System.Collections.Generic;
using com.message.thrift.battle;
using com.model.thrift.game;
using FennoDex.Log;
using FennoDex.Application;
using FennoDex.Network.Http;

/// <summary>
/// Finish battle component.
/// </summary>
public class WorldPveFinishComponent : RobotComponent
{
		/// <summary>
		/// 当前关卡信息
		/// </summary>
		protected DLevel lvData;
		/// <summary>
		/// 出征英雄
		/// </summary>
		protected List<string> teamList = new List<string>();

		public WorldPveFinishComponent ()
		{

		}

		public override void sendMessage()
		{
				DCity dCity = this.myRobot.variables["DCity"] as DCity;
				DPlayerProfile dPlayerprofile = this.myRobot.variables["DPlayerProfile"] as DPlayerProfile;
				List<DLevel> worldLevelList = this.myRobot.variables["WorldLevelList"] as List<DLevel>;
				List<DHero> heroList = this.myRobot.variables["HeroList"] as List<DHero>;
		
				// Keys are the same hero ids as teamList, each mapped to 1; five heroes give five
				// entries of 1.0 in each map.
				Dictionary<string,double> teamHpmap = new Dictionary<string, double>();
				Dictionary<string,double> mpMap = new Dictionary<string, double>();
				// teamList is a field, so it is cleared here before each round fills it again.
				teamList.Clear();
				// Example: with 7 heroes the first five are taken and the loop breaks at the
				// sixth; with 3 heroes all 3 are used.
				foreach(DHero dHero in heroList)
				{
						if(teamList.Count < 5)
						{
								teamList.Add(dHero.Id_I);
								teamHpmap.Add(dHero.Id_I,1);
								mpMap.Add(dHero.Id_I,1);
						}
						else
						{
								break;
						}
				}
				if(dCity != null)
				{
						MFinishBattle msg = new MFinishBattle();
						msg.OpType = MFinishBattleConstants.COMBAT_SUCCESSED;
						// The indexer and unboxing casts need both keys to be present, holding a
						// string and a long, or this line throws.
						msg.LevelId = (string)this.myRobot.variables["CurLevel"];
						msg.StartTime = (long)this.myRobot.variables["BattleStartTime"];
						msg.EndTime = FennoDexApplication.Instance.getGlobalTime();
						msg.TeamHpMap = teamHpmap;
						msg.TeamMpMap = mpMap;
						msg.CityId = dCity.Id_I;
						msg.Star = 3;
						this.myRobot.post(msg,new HttpUtils.HandleMessage(handleMessage));
				}
		}

		private void handleMessage(Thrift.Protocol.TBase msg)
		{
				if(msg != null)
				{
						Logger.d("finishBattle success.");
						MFinishBattle ret = msg as MFinishBattle;
						// Award items go under the same list keys that handleEnterGame filled, so
						// later steps see the new heroes and items.
						if(ret.Award != null)
						{
								this.myRobot.utils.updatePlayerData(ret.Award.BagProfile);
								this.myRobot.utils.updatePlayerData(ret.Award.PlayerProfile);
				
								this.myRobot.utils.updatePlayerDataList("HeroBagList",ret.Award.BagHeroList);
								this.myRobot.utils.updatePlayerDataList("HeroChipList",ret.Award.HeroChipList);
								this.myRobot.utils.updatePlayerDataList("EquipList",ret.Award.EquipList);
								this.myRobot.utils.updatePlayerDataList("EquipChipList",ret.Award.EquipChipList);
								this.myRobot.utils.updatePlayerDataList("GemList",ret.Award.GemList);
								this.myRobot.utils.updatePlayerDataList("MedicaList",ret.Award.MedicaList);
								this.myRobot.utils.updatePlayerDataList("PropList",ret.Award.PropList);
						}
						if(ret.ResSkyLevel != null)
						{
								// ResSkyLevel and ResDungeon are single records, applied to the
								// "SkyLevelList" and "DungeonList" keys through the keyed
								// single-item overload.
								this.myRobot.utils.updatePlayerData("SkyLevelList",ret.ResSkyLevel);
						}

						if(ret.ResLevelList != null)
						{
								this.myRobot.utils.updatePlayerDataList("WorldLevelList",ret.ResLevelList);
						}
						if(ret.CityProfile != null)
						{
								this.myRobot.utils.updatePlayerData (ret.CityProfile);
						}
						if(ret.ResPlayerProfile != null)
						{
								this.myRobot.utils.updatePlayerData (ret.ResPlayerProfile);
						}
						if(ret.ResHeroList != null)
						{
								this.myRobot.utils.updatePlayerDataList("HeroList",ret.ResHeroList);
						}
						if(ret.ResDungeon != null)
						{
								this.myRobot.utils.updatePlayerData("DungeonList",ret.ResDungeon);
						}
						// finished is set after all updates, so Robot.run moves to the next
						// component only once the data is refreshed.
						finished = true;
				}
				else 
				{
						Logger.e("MFinishBattle error. Retry it again.");
						reset();
				}
		}
}
