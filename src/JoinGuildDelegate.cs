/*
 * Posts a guild operation with OpType ACCEPT_APPLY, the row's guild id and the player's id, then
 * shows the waiting indicator. When the response arrives, the row is hidden and the indicator
 * removed.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network;
using FennoDex.Network.Http;
using com.model.thrift.game;
using com.message.thrift.city;
using NHttp = FennoDex.Network.Http;

public class JoinGuildDelegate : UIDelegate {
	
	public UIGuildItemController uiRootCtrl;

	public void onClick(GameObject obj) {
		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		NHttp.Request.HttpRequest http = NHttp.Request.HttpRequest.createInstance(typeof(MGuildOperation));
		http.HandleMessage = new NHttp.Request.RequestCallback(handleMessage);
		MGuildOperation mGuildRequest = http.RequestData as MGuildOperation;
		mGuildRequest.OpType = MGuildOperationConstants.ACCEPT_APPLY;
		// The guild id comes from the row's guildData at click time.
		mGuildRequest.GuildId = uiRootCtrl.guildData.Id_I;
		mGuildRequest.PlayerId = profile.Id_I;
		NHttp.HttpTransport.Instance.post(http);
		UIManager.waiting.show();
	}

	void handleMessage(NHttp.Request.IRequest req){
		MGuildOperation guildOperationResponse = MessageUtil.getResponseData(req) as MGuildOperation;
		// The row is hidden whatever the response holds.
		uiRootCtrl.gameObject.SetActive(false);
		UIManager.waiting.hide();
	}

}
