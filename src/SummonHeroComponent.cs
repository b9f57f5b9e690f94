/*
 * Robot step that buys diamonds when the player's resource at index 1 is below the ten-draw price
 * of hotel spec "1". It then requests a ten-hero summon with job 5 for the robot's city. Both
 * posts are synchronous, so the purchase reply is handled before the summon is sent. The summon
 * reply's city, profile, bag, chips and heroes are written back through utils and the step is
 * marked finished; a null reply resets it so it sends again on the next run.
 */
using System.Collections.Generic;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Log;
using FennoDex.Application;
using com.model.bean.game.spec;
using FennoDex.Network.Http;

/// <summary>
/// Summon hero component.
/// </summary>
public class SummonHeroComponent : RobotComponent 
{
		public SummonHeroComponent ()
		{
		}
	
		public override void sendMessage()
		{
				DCity dCity = this.myRobot.variables["DCity"] as DCity;
				DPlayerProfile dPlayerprofile = this.myRobot.variables["DPlayerProfile"] as DPlayerProfile;
				List<DHero> dHeroBagList = this.myRobot.variables["HeroBagList"] as List<DHero>;
				IHotel dHotel = FennoDexApplication.getSpecItem<IHotel>("1");
				// Setting finished here does not return early. Both requests below are still sent,
				// and a null summon reply resets finished to false.
				if (dHeroBagList.Count > 100)
				{
						finished = true;
				}
				// Example: with CurRes[1] at 200 and DrawTenPrice[1] at 300, diamonds are bought
				// first; at 300 or more, the purchase is skipped.
				if (dPlayerprofile.CurRes[1] < dHotel.DrawTenPrice[1])
				{
						MVipOperation msg = new MVipOperation();
						msg.OpType = MVipOperationConstants.BUY_DIAMOND;
						msg.DiamondId = "diamond_7";
						msg.CityId = dCity.Id_I;
						this.myRobot.post(msg, new HttpUtils.HandleMessage(buyHandleMessage));
				}
	
				if (dCity != null) {
						MHotelOperation msg = new MHotelOperation();
						msg.OpType = MHotelOperationConstants.SUMMON_TEN_HERO;
						msg.Job = 5;
						msg.CityId = dCity.Id_I;
						this.myRobot.post(msg, new HttpUtils.HandleMessage(handleMessage));
				}
		}

		private void handleMessage(Thrift.Protocol.TBase msg)
		{
				if(msg != null)
				{
						Logger.d("sommonHero success.");
						MHotelOperation ret = msg as MHotelOperation;
						DCity dCity= ret.ResCity;
						List<DChip> HeroChipList = ret.HeroChipList;
						DPlayerProfile profile = ret.ResPlayerProfile;
						DBag bagProfile = ret.BagProfile;
			
						DCity pdCity= this.myRobot.utils.updatePlayerData (dCity) as DCity;
						// Profile and bag are applied only as a pair; if either is missing,
						// neither is stored.
						if(bagProfile != null && profile != null){
								DPlayerProfile pProfile= this.myRobot.utils.updatePlayerData (profile) as DPlayerProfile;
								this.myRobot.utils.updatePlayerData (bagProfile);
						}
						if(HeroChipList != null)
						{
								this.myRobot.utils.updatePlayerDataList("HeroChipList",HeroChipList);
						}
						if(ret.ResHero != null)
						{
								// ResHero is added under "HeroBagList" through the single-item
								// overload, and TrueHeroList goes through the list overload under
								// the same key.
								this.myRobot.utils.updatePlayerData("HeroBagList",ret.ResHero);
						}
						if(ret.TrueHeroList != null)
						{
								this.myRobot.utils.updatePlayerDataList("HeroBagList",ret.TrueHeroList);
						}
						finished = true;
				}
				else 
				{
						Logger.e("MHotelOperation error. Retry it again.");
						reset();
				}
		}

		private void buyHandleMessage(Thrift.Protocol.TBase msg)
		{
				if(msg != null)
				{
						Logger.d("buyDiamond success.");
						MVipOperation ret = msg as MVipOperation;
						if(ret.ResVipData != null)
						{
								this.myRobot.utils.updatePlayerData (ret.ResVipData);
						}
						if(ret.ResPlayerProfile != null)
						{
								this.myRobot.utils.updatePlayerData (ret.ResPlayerProfile);
						}
						// reset clears finished and isSendMsg. The summon reply, handled
						// afterwards in the same sendMessage call, then sets the final state.
						reset();
				}
				else 
				{
						Logger.e("MVipOperation error. Retry it again.");
						reset();
				}
		}
}
