/*
 * Handles a click on an applicant row by posting an ACCEPT_APPLY guild operation that names the
 * player and the row's member, then shows the waiting indicator. When the response callback runs,
 * it hides the row and the indicator.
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

public class AcceptApplicantDelegate : UIDelegate {
	
	public UIGuildApplicantItemController uiRootCtrl;
	private DGuildMember member;
	
	public void onClick(GameObject obj){
		// The member is read from the row controller at click time, so the request names whoever
		// the row holds at that moment.
		member = uiRootCtrl.member;
		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		
		NHttp.Request.HttpRequest http = NHttp.Request.HttpRequest.createInstance(typeof(MGuildOperation));
		http.HandleMessage = new NHttp.Request.RequestCallback(handleMessage);
		MGuildOperation mGuildRequest = http.RequestData as MGuildOperation;
		mGuildRequest.OpType = MGuildOperationConstants.ACCEPT_APPLY;
		mGuildRequest.PlayerId = profile.Id_I;
		mGuildRequest.MemberId = member.Id_I;
		NHttp.HttpTransport.Instance.post(http);
		UIManager.waiting.show();
	}
	
	void handleMessage(NHttp.Request.IRequest req){
		MGuildOperation guildOperationResponse = MessageUtil.getResponseData(req) as MGuildOperation;
		// The row is hidden whatever the response contains; no list is rebuilt here.
		uiRootCtrl.gameObject.SetActive(false);
		UIManager.waiting.hide();
	}
	
}
