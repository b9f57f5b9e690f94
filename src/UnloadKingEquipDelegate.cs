/*
 * Unloads the piece of king equipment shown in the detail UI on uiRoot. The click handler refuses
 * equipment that belongs to the current kingdom's own spec. It then finds the player's equipment
 * instance matching the shown item and posts an UNLOAD_EQUIP request with the bag, player and
 * equipment ids. The reply replaces the kingdom data and equipment list, sets the "kingEquipMod"
 * flag and closes one UI level.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.model.bean.game.spec;
using com.message.thrift.city;
using FennoDex.Util;
using System.Collections.Generic;
using FennoDex.UI;

public class UnloadKingEquipDelegate : UIDelegate {

	public GameObject uiRoot;

	DEquip equipData;

	public override void onClick(GameObject obj){
		UIKingEquipDetailInfoController ctrl = uiRoot.GetComponent<UIKingEquipDetailInfoController> ();

		DKingdom kingdomData = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
		// The spec key is built the same way as the mail face, "kingdom-" plus the kingdom image.
		IKingdom kingdomInfo = FennoDexApplication.getSpecItem<IKingdom>("kingdom-"+kingdomData.KingdomImage);
		// An item listed in the kingdom's own Equip array returns before any request is sent.
		foreach(string equipId in kingdomInfo.Equip){
			if(equipId == ctrl.equipInfo.Id ){
				//若为当前国王携带道具，不可卸装
				return ;
			}
		}

		List<DEquip> equipList = FennoDexApplication.Instance.Variables["EquipList"] as List<DEquip>;
		this.equipData = null;
		foreach(DEquip mData in equipList){
			// The first instance whose RefId matches the shown spec id is chosen, so when several
			// instances share that id, only the first in EquipList is unloaded.
			if(mData.RefId == ctrl.equipInfo.Id){
				// The match is stored on the field; it is cleared before each search, so nothing
				// is sent when there is no match.
				this.equipData = mData;
				break;
			}
		}
		if(this.equipData == null){
			return ;
		}


		DBag mData1 = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

		HttpRequest req = HttpRequest.createInstance(typeof(MKingdomOperation));
		req.HandleMessage = this.handleHttpMessage;
		MKingdomOperation msg = req.RequestData as MKingdomOperation;
		msg.OpType = MKingdomOperationConstants.UNLOAD_EQUIP;
		msg.BagId = mData1.Id_I;
		msg.PlayerId = playerData.Id_I;
		// The instance id is sent, not the spec id that was used to find it.
		msg.EquipId = this.equipData.Id_I;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}

	private void handleHttpMessage(IRequest req)
	{

		MKingdomOperation msg =  MessageUtil.getResponseData(req)as MKingdomOperation; 
		K0Util.instance.updatePlayerData (msg.ResKingdom);
		// The whole "EquipList" entry is updated from the reply, so lists read before this are
		// stale.
		K0Util.instance.updatePlayerDataList ("EquipList", msg.ResEquipList);
		K0Util.instance.checkMessageExtension (msg);
		// The same flag that OpenKingEquipChangeDelegate sets is set here after unloading.
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables,"kingEquipMod",true);

		// Closes one UI level with false, where RunToKingSceneDelegate passes true.
		FennoDex.UI.UIManager.Instance.popUI (1,false);
		UIManager.waiting.hide();
	}
}
