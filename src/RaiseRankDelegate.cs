/*
 * Posts a CHANGE_RANK operation for the bound member with Rank 1, plus the player's id and guild
 * id, then shows the waiting indicator. A returned member list replaces the members screen's list,
 * and the indicator is hidden either way.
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

public class RaiseRankDelegate : UIDelegate{
	
	public UIGuildMembersController uiRootCtrl;
	/// <summary>
	/// Must be set before a click, since onClick reads its Id_I directly.
	/// </summary>
	public DGuildMember member;
	
	public void onClick(GameObject obj){
		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		
		NHttp.Request.HttpRequest http = NHttp.Request.HttpRequest.createInstance(typeof(MGuildOperation));
		http.HandleMessage = new NHttp.Request.RequestCallback(handleMessage);
		MGuildOperation mGuildRequest = http.RequestData as MGuildOperation;
		mGuildRequest.OpType = MGuildOperationConstants.CHANGE_RANK;
		mGuildRequest.PlayerId = profile.Id_I;
		mGuildRequest.MemberId = member.Id_I;
		mGuildRequest.GuildId = profile.GuildId;
		// This button always sends Rank 1, while ReduceRankDelegate sends 2 through the same
		// operation.
		mGuildRequest.Rank = 1;
		NHttp.HttpTransport.Instance.post(http);
		UIManager.waiting.show();
	}
	
	void handleMessage(NHttp.Request.IRequest req){
		MGuildOperation guildOperationResponse = MessageUtil.getResponseData(req) as MGuildOperation;
   		// Without a MemberList the screen keeps its current list.
   		if (guildOperationResponse.MemberList != null) {
			uiRootCtrl.memberList = guildOperationResponse.MemberList;
		}
		UIManager.waiting.hide();
	}
	
}
