/*
 * Sends a type 1 mail from the current player to the friend shown in the friend-find view, then
 * closes one UI level when the reply arrives. The sender's nickname and id come from the stored
 * player profile and the face from the stored kingdom, so "DPlayerProfile" and "DKingdom" must
 * both be in the application's variables.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Network.Http.Request;
using com.model.thrift.game;
using com.message.thrift.city;
public class ConfirmSendMailDelegate : UIDelegate {
	public UIFriendFindController friendFindCtrl;
	
	private string friendId;
	
	public void onClick(GameObject obj) {
		friendId = friendFindCtrl.playerData.Id_I;
		
		DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		HttpRequest request = HttpRequest.createInstance(typeof(MMail));
		request.HandleMessage = handleMessage;
		DMail mail = new DMail();
		mail.Id_I = string.Empty;
		mail.GetMailPlayerId = friendId;
		mail.MailContent = string.Empty;
		mail.NickName_K = player.NickName_K;
		mail.OwnerId_K = player.Id_I;
		mail.Time = string.Empty;
		mail.Type = 1;
		mail.HaveRead = false;
		DKingdom kingdom = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
		// The face key is built from the kingdom image number, so image 3 gives "kingdom-3".
		string kingdomId = "kingdom-" + kingdom.KingdomImage.ToString();
		mail.Face = kingdomId;
		MMail message = request.RequestData as MMail;
		message.OpType = MMailConstants.SEND_MAIL;
		message.PlayerId = friendId;
		message.SendMail = mail;
		HttpTransport.Instance.post(request);
		UIManager.waiting.show();
	}
	
	void handleMessage(IRequest req) {
		
		MMail message = MessageUtil.getResponseData(req) as MMail;
		// Every reply, whatever its content, closes the top UI and shows the dialog for the
		// "error.have send this request" key.
		UIManager.Instance.popUI(1, true);
		UIManager.Instance.popErrorDlg("error.have send this request");
		UIManager.waiting.hide();
	}
}
