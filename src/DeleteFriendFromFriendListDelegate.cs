/*
 * Removes a friend: the click posts a DELETEFRIEND social operation for the item's player, and the
 * response handler drops that player from the list controller and refreshes the local player
 * profile. The waiting indicator shown on send is hidden only by the handler.
 */
using com.message.thrift.city;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class DeleteFriendFromFriendListDelegate : UIDelegate
{

    private UIFriendListController uiRootCtrl;
    public UIMyFriendListItemController itemCtrl;

    public void onClick(GameObject obj)
    {
        // The root controller is cached here because handleMessage uses it after the response
        // arrives.
        uiRootCtrl = itemCtrl.uiRootCtrl;
        HttpRequest request = HttpRequest.createInstance(typeof(MSocialOperation));
        request.HandleMessage = handleMessage;

        MSocialOperation message = request.RequestData as MSocialOperation;
        message.OpType = MSocialOperationConstants.DELETEFRIEND;
        message.FriendPlayerId = itemCtrl.playerData.Id_I;

        HttpTransport.Instance.post(request);
        UIManager.waiting.show();
    }

    private void handleMessage(IRequest req)
    {
        MSocialOperation rsp = MessageUtil.getResponseData(req) as MSocialOperation;

        uiRootCtrl.removeFriendFromFriendList(itemCtrl.playerData.Id_I);

        K0Util.instance.updatePlayerData(rsp.PlayerProfile);

        UIManager.waiting.hide();
    }


}
