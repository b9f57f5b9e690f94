/*
 * Performs one gold summon in the normal equipment shop for the cached city. It then spreads
 * whatever the reply contains over the robot's data. Each returned equipment, chip, prop, gem,
 * medicine, profile or bag is merged into its own list or entry, and parts missing from the reply
 * are skipped.
 */
using HttpUtils = FennoDex.Network.Http.HttpUtils;
using KLog = FennoDex.Log.Logger;
using LuaUtil = FennoDex.Util.LuaUtil;
using UnityEngine;

public class ShopBuyComponent : RobotComponent
{
	protected com.model.thrift.game.DEquip equip;

	public ShopBuyComponent ()
	{

	}

	public override void sendMessage(){

		com.model.thrift.game.DCity city = myRobot.variables ["DCity"] as com.model.thrift.game.DCity;
		com.model.thrift.game.DPlayerProfile profile = myRobot.variables ["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;
		// Without a city no request is sent, and finished is not set here.
		if (city != null) {
			com.message.thrift.city.MShopOperation message = new com.message.thrift.city.MShopOperation ();
			message.OpType =  com.message.thrift.city.MShopOperationConstants.SUMMON_EQUIP;
			message.CityId = city.Id_I;
			message.ShopType = "normal";
			message.SummonType = "gold";
			myRobot.post (message, new HttpUtils.HandleMessage (handleMessage));
		} 
	}

	private void handleMessage(Thrift.Protocol.TBase msg){
		if(msg!=null){
			KLog.d("ShopBuy success.");
			com.message.thrift.city.MShopOperation message = msg as com.message.thrift.city.MShopOperation;
			com.model.thrift.game.DEquip resEquip = message.ResEquip;
			com.model.thrift.game.DMedica resMedica = message.ReMedica;
			com.model.thrift.game.DProp resProp = message.ResProp;
			com.model.thrift.game.DGem resGem = message.ResGem;
			com.model.thrift.game.DChip resHeroChip = message.ResHeroChip;
			com.model.thrift.game.DChip resEquipChip = message.ResEquipChip;
			com.model.thrift.game.DBag resBag = message.ResBag;
			com.model.thrift.game.DCity resCity = message.ResCity;

			// The equipment and bag are merged here only when the city came back too.
			if(resEquip != null && resBag!=null && resCity != null){
				myRobot.utils.updatePlayerData("EquipList",resEquip);
				myRobot.utils.updatePlayerData(resBag);
			}
			// Each remaining part is merged on its own whenever present, so one reply may update
			// several lists at once.
			if (resEquipChip != null) {
				myRobot.utils.updatePlayerData ("EquipChipList", resEquipChip);
			}
			if(resHeroChip != null){
				myRobot.utils.updatePlayerData("HeroChipList",resHeroChip);
			}
			if(resProp != null){
				myRobot.utils.updatePlayerData("PropList",resProp);
			}
			if(resGem != null){
				myRobot.utils.updatePlayerData("GemList",resGem);
			}
			if(resMedica != null){
				myRobot.utils.updatePlayerData("MedicaList",resMedica);
			}
			if(message.ResPlayerProfile != null){
				myRobot.utils.updatePlayerData(message.ResPlayerProfile);
			}
			// This also merges a bag that came without equipment, as long as the city is present.
			if (resBag != null && resCity != null) {
				myRobot.utils.updatePlayerData (resBag);
			}

			finished = true;
		} else {
			KLog.e ("MShopOperation error. Retry it again.");
			reset ();
		}
	}
}
