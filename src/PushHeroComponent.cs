/*
 * Sends an MPushHero request for the cached city when the city has a waiting hero. On reply it
 * merges the returned city, hero, building, bag and hero chips into the robot's data. A null city,
 * or a city without a WaitHero, ends the component without a request.
 */
using KLog = FennoDex.Log.Logger;
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using LuaUtil = FennoDex.Util.LuaUtil;

public class PushHeroComponent : RobotComponent
{
	public PushHeroComponent ()
	{

	}

	public override void sendMessage(){
		com.model.thrift.game.DCity retCity = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		if (retCity != null && retCity.WaitHero!=null) {
			com.message.thrift.city.MPushHero message = new com.message.thrift.city.MPushHero ();
			message.CityId = retCity.Id_I;
			myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
			// This success log is written right after posting, before any reply arrives; the
			// handler logs the same text again when a response comes in.
			KLog.d ("MPushHero success.");
		} else {
			finished = true;
		}
	}

	private void handleMessage(Thrift.Protocol.TBase msg) {
		if (msg != null) {
			KLog.d ("MPushHero success.");
			com.message.thrift.city.MPushHero message = msg as com.message.thrift.city.MPushHero;
			com.model.thrift.game.DCity city = message.ResCity;
			com.model.thrift.game.DHero hero = message.ResHero;
			com.model.thrift.game.DBuilding building = message.ResBuilding;
			int pos = message.Pos;
			com.model.thrift.game.DBag bag = message.ResBag;
			com.model.thrift.game.DCity retCity = myRobot.utils.updatePlayerData (city) as com.model.thrift.game.DCity;
			// Hero and building are merged together, and only when both are present.
			if(hero !=null && building!=null){
				com.model.thrift.game.DHero retHero = myRobot.utils.updatePlayerData ("HeroList", hero)as com.model.thrift.game.DHero;
				com.model.thrift.game.DBuilding retBuilding = myRobot.utils.updatePlayerData ("BuildingList", building)as com.model.thrift.game.DBuilding;
			}
			// The hero chip list is refreshed only alongside a returned bag.
			if(bag != null){
				myRobot.utils.updatePlayerData (bag);
				myRobot.utils.updatePlayerDataList ("HeroChipList", message.HeroChipList);
			}
			finished = true;
		} else {
			KLog.e ("MPushHero error. Retry it again.");
			reset ();
		}
	}


}
