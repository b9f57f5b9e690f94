/*
 * Sends a friend request as a mail to the enemy king shown in RecCtrl. The mail carries the
 * player's nickname, a localized text, the player's id and the player's kingdom image. The reply
 * handler disables the add-friend button so the request cannot be sent twice.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.model.bean.game.spec;
using com.message.thrift.city;
using FennoDex.Util;
using System.Collections.Generic;
using LitJson;
using FennoDex.UI;

public class SendKingFriendRequestDelegate : UIDelegate {

	public UIKingEnemyInfo RecCtrl;
	public override void onClick(GameObject obj)
	{

		// Kept in a field and used as both the mail's recipient and the message's PlayerId.
		friendId = RecCtrl.enemy.Id_I;
		DPlayerProfile playerData = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		JsonData str = FennoDexApplication.Instance.Config ["string"] as JsonData;
		HttpRequest req = HttpRequest.createInstance (typeof(MMail));
		req.HandleMessage = this.handleMessage;
		DMail sendMail = new DMail ();
		sendMail.Id_I = string.Empty;
		sendMail.GetMailPlayerId = friendId;      //接收者
		// The content is the nickname followed by the localized "ui.mail.IsAddFriend" string.
		sendMail.MailContent = playerData.NickName_K+JsonUtil.getString (str, "ui.mail.IsAddFriend");
		sendMail.NickName_K = playerData.NickName_K;
		sendMail.OwnerId_K = playerData.Id_I;
		sendMail.Time = string.Empty;
		sendMail.Type = 1;
		sendMail.HaveRead = false;
		// Every send attaches the same empty list instance, so the mail carries no materials.
		sendMail.Materials = materials;
		DKingdom kingdomData = FennoDexApplication.Instance.Variables ["DKingdom"] as DKingdom;
		// The face name is built from the sender's own kingdom image, such as "kingdom-3" for
		// image 3.
		string kingdomImg = "kingdom-"+kingdomData.KingdomImage.ToString();
		sendMail.Face = kingdomImg;

		MMail msg = req.RequestData as MMail;
		msg.OpType = MMailConstants.SEND_MAIL;

		msg.PlayerId = friendId;
		msg.SendMail = sendMail;

		HttpTransport.Instance.post(req);
		UIManager.waiting.show();

	}
	private List<string> materials = new List<string>();
	private string friendId;

	private void handleMessage(IRequest req)
	{
		MSocialOperation msg =  MessageUtil.getResponseData(req)as MSocialOperation;


		RecCtrl.addFriendButon.isEnabled = false;  //添加好友以后按钮不能再次添加
		UIManager.waiting.hide();
	}


}
