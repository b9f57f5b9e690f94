/*
 * Sends the kingdom RUN operation. The reply updates the kingdom data, refreshes the king scene
 * UI, pops one UI level and hides the waiting indicator.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.model.bean.game.spec;
using LitJson;
using FennoDex.Util;
using FennoDex.UI;

public class RunToKingSceneDelegate : UIDelegate {

	public override void onClick(GameObject obj)
	{
		HttpRequest req = HttpRequest.createInstance(typeof(MKingdomOperation));
		req.HandleMessage = this.handleHttpMessage;
		MKingdomOperation msg = req.RequestData as MKingdomOperation;
		msg.OpType = MKingdomOperationConstants.RUN;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}

	private void handleHttpMessage(IRequest req){

		MKingdomOperation msg =  MessageUtil.getResponseData(req)as MKingdomOperation; 
		// The reply's kingdom data is used without a null check, unlike in KingMatchingDelegate.
		K0Util.instance.updatePlayerData (msg.ResKingdom);
		UIKingSceneController.Instance.refreshInfo ();
		// Closes one UI level after the refresh.
		UIManager.Instance.popUI (1, true);
		K0Util.instance.checkMessageExtension (msg);
		UIManager.waiting.hide();
	}

}
