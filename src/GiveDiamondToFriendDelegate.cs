/*
 * Sends diamonds to one friend: the click posts a GIVE_DIAMOND operation for the item's player,
 * and the handler updates that friend's data, marks the item as given, and asks the list
 * controller to re-evaluate its give and collect state.
 */
using com.message.thrift.city;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using System.Collections.Generic;
using UnityEngine;

public class GiveDiamondToFriendDelegate : UIDelegate
{
    private UIFriendListController uiRootCtrl;
    public UIMyFriendListItemController itemCtrl;

    private List<string> friendIdList;

    public void onClick(GameObject obj)
    {
        friendIdList = new List<string>();
        friendIdList.Add(itemCtrl.playerData.Id_I);

        // Cached for the handler, which runs after the response.
        uiRootCtrl = itemCtrl.uiRootCtrl;
        HttpRequest request = HttpRequest.createInstance(typeof(MSocialOperation));
        request.HandleMessage = handleMessage;

        MSocialOperation message = request.RequestData as MSocialOperation;
        message.OpType = MSocialOperationConstants.GIVE_DIAMOND;
        message.FriendIdList = friendIdList;

        HttpTransport.Instance.post(request);
        UIManager.waiting.show();
    }

    private void handleMessage(IRequest req)
    {
        MSocialOperation rsp = MessageUtil.getResponseData(req) as MSocialOperation;

        if (rsp.Friend != null)
        {
            K0Util.instance.updatePlayerData(rsp.Friend);
            // The item is marked as given only when the server returns the friend; judgeGiveandGet
            // still runs either way.
            itemCtrl.addGiveDiamondList(rsp.Friend.Id_I);
        }
        uiRootCtrl.judgeGiveandGet();
        K0Util.instance.checkMessageExtension(rsp);
        UIManager.waiting.hide();
    }
}
