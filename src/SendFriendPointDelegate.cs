/*
 * Sends a mail to the friend shown by the linked list item when clicked. It fills a type-0 mail
 * from the stored player profile, posts it as a SEND_MAIL request and shows the waiting indicator.
 * handleMessage runs on the reply, closes all open UIs and hides the indicator.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Network.Http;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.UI;

public class SendFriendPointDelegate : FennoDex.Delegate.UIDelegate {
	public UIFriendListItemController friendItemCtrl;
	string friendId;
	/// <summary>
	/// Empty list given to each mail as its Materials; the same list instance is reused on every
	/// click.
	/// </summary>
	List<string> materials = new List<string>();
	
	public void onClick (GameObject obj)
	{
		// The friend id is read when the click happens, so it follows whatever row the item
		// currently shows.
		this.friendId = friendItemCtrl.playerData.Id_I;
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		
		HttpRequest request = HttpRequest.createInstance (typeof(MMail));

        List<long> awards = new List<long>();
        List<long> needItem = new List<long>();
        needItem.Add(0);
        needItem.Add(0);
        needItem.Add(0);
        awards.Add(2);
        awards.Add(50);
        // The reply handler is attached before the request is posted, so the reply is routed to
        // handleMessage.
        request.HandleMessage = handleMessage;

		// Id, content and time stay empty; the sender's nickname and id come from the profile
		// stored under "DPlayerProfile".
		DMail mail = new DMail ();
        mail.Id_I = string.Empty;
		mail.GetMailPlayerId = friendId;
        mail.MailContent = string.Empty;
        mail.NickName_K = playerProfile.NickName_K;
        mail.OwnerId_K = playerProfile.Id_I;
        mail.Time = string.Empty;
        mail.Type = 0;
        mail.HaveRead = false;
        mail.Materials = materials;
        
		MMail data = request.RequestData as MMail;
        data.OpType = MMailConstants.SEND_MAIL;
		data.PlayerId = friendId;
		data.SendMail = mail;
        
		
        HttpTransport.Instance.post (request);
		UIManager.waiting.show ();
	}
	
	void handleMessage (IRequest req)
	{
		
		MSocialOperation rev = MessageUtil.getResponseData(req) as MSocialOperation;
        // All open UIs are closed before the waiting indicator is hidden.
        UIManager.Instance.popAllUI();
        UIManager.waiting.hide();
	}
}
