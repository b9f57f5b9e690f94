/*
 * Polls the mail list on a timer. execute takes the MailBoxController from the event's
 * "mailBoxCtrl" param, and each invoke posts a get-mail-list request for the current player whose
 * reply goes to that controller.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;

public class UpdateMailListAction : TimingAction {
	
	private MailBoxController mailBoxCtrl;
	private System.Collections.Generic.List<DMail> mailList;
	
	public override void execute(IEvent e) {
		base.execute(e);
		if(e.Param.ContainsKey("mailBoxCtrl")) {
			mailBoxCtrl = e.Param["mailBoxCtrl"] as MailBoxController;
		}
	}
	
	protected override void handleInvoke() {
		// Without a controller no request is sent, but base.handleInvoke still runs on every
		// invoke.
		if(mailBoxCtrl != null) {
			DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			HttpRequest request = HttpRequest.createInstance(typeof(MMail));
			request.HandleMessage = handleHttpMessage;
			MMail message = request.RequestData as MMail;
			message.OpType = MMailConstants.GET_MAIL_LIST;
			message.PlayerId = player.Id_I;
			HttpTransport.Instance.post(request);
		}
		base.handleInvoke();
	}
	
	void handleHttpMessage(IRequest req) {
		MMail rs = MessageUtil.getResponseData (req) as MMail;
		mailList = rs.MailList;
		// The reply is checked for message extensions before the mailbox state is updated.
		K0Util.instance.checkMessageExtension(rs);
		mailBoxCtrl.setMailBoxState(mailList);
	}
}
