/*
 * Sends a friend request as a type-1 mail when the button on a list row is clicked. It first
 * checks the target's friend count against the cap for the player's level. If the cap is reached,
 * it raises a "Game.requestFriend.field" event instead. Otherwise it posts a SEND_MAIL request
 * whose text and face come from the string config and the player's kingdom. The reply disables the
 * row's request button.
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
using LitJson;
using FennoDex.Event;
using FennoDex.Delegate;
using com.model.bean.game.spec;

public class SendFriendRequestDelegate :UIDelegate{
	public UIFriendListItemController RecCtrl;
	string friendId;
	List<string> materials = new List<string>();
	
	public void onClick (GameObject obj)
	{
		this.friendId = RecCtrl.playerData.Id_I;
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
        // String table from the application config, used to build the localized mail text.
        JsonData luastr = FennoDexApplication.Instance.Config["string"] as JsonData;

        // The cap comes from the spec row keyed by the player's level as a string, so level 12
        // looks up "12". When the target's PlayerList already holds FiredNum or more entries, the
        // event is raised on the row and no request is sent.
        com.model.bean.game.spec.IPlayer item = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IPlayer>(playerProfile.Level.ToString());
        if (RecCtrl.playerData.PlayerList.Count >= item.FiredNum)
        {
            GameEvent gameEvent = LuaUtil.createGameEvent("Game.requestFriend.field");
            EventManager.Instance.pushEventAndExcute(gameEvent, RecCtrl.gameObject);
            return;
        }
		
		HttpRequest request = HttpRequest.createInstance (typeof(MMail));
        request.HandleMessage = handleMessage;

		DMail mail = new DMail ();
		mail.Id_I = string.Empty;
		mail.GetMailPlayerId = friendId;
		// Content is the sender's nickname followed by the text under "ui.mail.IsAddFriend".
		mail.MailContent = playerProfile.NickName_K + JsonUtil.getString(luastr, "ui.mail.IsAddFriend");
		mail.NickName_K = playerProfile.NickName_K;
		mail.OwnerId_K = playerProfile.Id_I;
		mail.Time = string.Empty;
		// Type 1 here, while SendFriendPointDelegate sends type 0.
		mail.Type = 1;
		mail.HaveRead = false;
		mail.Materials = materials;

        DKingdom kingdompic = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
        int num = kingdompic.KingdomImage;
        // Face name built from the kingdom image number; KingdomImage 3 gives "kingdom-3".
        string path1 = "kingdom-" + num.ToString();
        mail.Face = path1;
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
        // Disabling the button on reply matches the state InitItem sets when the player's id
        // already appears in the target's RequestFriendList.
        RecCtrl.friendRequest.isEnabled = false;
        UIManager.waiting.hide();
	}
}
