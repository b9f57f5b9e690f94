/*
 * Handles a tap on a medica item. With no name on the controller, it uses the medica at once
 * through the server when its spec Type is 7. Named yaoshui1 or yaoshui2, it stores the item under
 * medica1 or medica2 in the shared variables and closes the dialog.
 */
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using com.message.thrift.city;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;


public class ChooseMedicaDelegate : FennoDex.Delegate.UIDelegate {
	
	public UIBackItemController uiRootCtrl;
	
	public void onClick(GameObject obj) {
		// Nothing is selected, so there is nothing to use or pick.
		if(uiRootCtrl.ItemData==null) { return; }
		
		if(uiRootCtrl.name==null) {
			
			DMedica itemData = uiRootCtrl.ItemData as DMedica;
			IMedica item = FennoDexApplication.getSpecItem<IMedica>(itemData.RefId);
			// Only type 7 is used directly; other types do nothing on tap.
			if(item.Type==7) {
				DBag dBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
				HttpRequest req = HttpRequest.createInstance(typeof(com.message.thrift.city.MMedicaOperation));
				req.HandleMessage = this.handleHttpMessage;
				com.message.thrift.city.MMedicaOperation msg = req.RequestData as com.message.thrift.city.MMedicaOperation;
				msg.OpType = MMedicaOperationConstants.USE_MEDICA;
				msg.MedicaId = itemData.Id_I;
				msg.BagId = dBag.Id_I;
				HttpTransport.Instance.post(req);
				UIManager.waiting.show();
			} else {
				return;
			}
		}else if(uiRootCtrl.name.Equals("yaoshui1")) {
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables,"medica1",uiRootCtrl.ItemData);
			UIManager.Instance.popUI( 1 , false );
		}else if(uiRootCtrl.name.Equals("yaoshui2")) {
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables,"medica2",uiRootCtrl.ItemData);
			UIManager.Instance.popUI( 1 , false );
		}
		
	}

	private void handleHttpMessage(IRequest req) {
		MMedicaOperation msg = (object)MessageUtil.getResponseData(req) as MMedicaOperation;
		K0Util.instance.updatePlayerData(msg.ResPlayer);
		// A returned medica carries the remaining stack; none means it was used up, so the local
		// entry is removed.
		if(msg.ResMedica!=null) {
			K0Util.instance.updatePlayerData("MedicaList",msg.ResMedica);
		} else {
			K0Util.instance.removePlayerData("MedicaList",uiRootCtrl.ItemData);
		}
		UIManager.waiting.hide();
		K0Util.instance.checkMessageExtension(msg);
	}

}
