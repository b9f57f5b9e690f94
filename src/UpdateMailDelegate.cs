/*
 * Reloads the player's mailbox when clicked. It posts a GET_MAIL_LIST request for the player's id
 * and shows the waiting indicator. The reply stores the returned MailList on the mailbox UI,
 * redraws it and hides the indicator.
 */
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using UnityEngine;

public class UpdateMailDelegate :UIDelegate{
	public UIMailBoxController uiRootCtrl;
	public void onClick(GameObject obj)
	{
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		HttpRequest request = HttpRequest.createInstance( typeof(MMail) );
		request.HandleMessage = handleMessage;
		MMail data = request.RequestData as MMail;
		data.OpType = MMailConstants.GET_MAIL_LIST;
		data.PlayerId = playerProfile.Id_I;
		HttpTransport.Instance.post( request );
		UIManager.waiting.show();
	}
	
	private void handleMessage( IRequest req )
	{

		MMail rev = MessageUtil.getResponseData(req) as MMail;
        // The list must be assigned before showMailList, which draws from it.
        uiRootCtrl.mailList = rev.MailList;
		uiRootCtrl.showMailList();
		UIManager.waiting.hide();
	}
}
