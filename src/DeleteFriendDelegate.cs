/*
 * Removes the friend shown in the friend info view: a click posts a delete-friend operation with
 * that friend's id, and the reply refreshes the player profile, stores the removed id under
 * "deleteFriendId" and closes one UI level.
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

public class DeleteFriendDelegate : UIDelegate {
	public UIFriendInfoController rootCtrl;
	
	public void onClick(GameObject obj) {
		HttpRequest request = HttpRequest.createInstance(typeof(MSocialOperation));
		request.HandleMessage = handleMessage;
		MSocialOperation message = request.RequestData as MSocialOperation;
		message.OpType = MSocialOperationConstants.DELETEFRIEND;
		message.FriendPlayerId = rootCtrl.friendData.Id_I;
		HttpTransport.Instance.post(request);
		UIManager.waiting.show();
	}
	
	void handleMessage(IRequest req) {
		MSocialOperation message = MessageUtil.getResponseData(req) as MSocialOperation;
		
		K0Util.instance.updatePlayerData(message.PlayerProfile);
		// rootCtrl still holds the deleted friend at this point, so its id can be read after the
		// request completes.
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "deleteFriendId", rootCtrl.friendData.Id_I);
		
		UIManager.Instance.popUI(1, true);
		UIManager.waiting.hide();
	}
}
