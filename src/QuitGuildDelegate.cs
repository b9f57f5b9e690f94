/*
 * Posts a QUIT_GUILD operation with the player's own id as the member and the player's guild id,
 * then shows the waiting indicator. When present, the response's member list replaces the list on
 * the members screen before the indicator is hidden.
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

public class QuitGuildDelegate : UIDelegate{
	
	public UIGuildMembersController uiRootCtrl;
	
	public void onClick(GameObject obj){
		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

		NHttp.Request.HttpRequest http = NHttp.Request.HttpRequest.createInstance(typeof(MGuildOperation));
		http.HandleMessage = new NHttp.Request.RequestCallback(handleMessage);
		MGuildOperation mGuildRequest = http.RequestData as MGuildOperation;
		mGuildRequest.OpType = MGuildOperationConstants.QUIT_GUILD;
		// No PlayerId is set here; the player appears in the request only as MemberId.
		mGuildRequest.MemberId = profile.Id_I;
		mGuildRequest.GuildId = profile.GuildId;
		NHttp.HttpTransport.Instance.post(http);
		UIManager.waiting.show();
	}

	void handleMessage(NHttp.Request.IRequest req){
		MGuildOperation guildOperationResponse = MessageUtil.getResponseData(req) as MGuildOperation;
			// A null MemberList leaves the screen's list unchanged, and the indicator is hidden
			// either way.
			if (guildOperationResponse.MemberList != null) {
			uiRootCtrl.memberList = guildOperationResponse.MemberList;
		}
		UIManager.waiting.hide();
	}

}
