/*
 * Collects diamonds from one friend: the click posts a GET_DIAMOND operation with a one-element
 * friend id list, and the handler refreshes the friend and player data, updates the item and
 * resource display, and shows a dialog with the gift amount.
 */
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using System.Collections.Generic;
using UnityEngine;

public class GetDiamondFromFriendDelegate : UIDelegate
{
    private UIFriendListController uiRootCtrl;
    public UIMyFriendListItemController itemCtrl;

    private List<string> friendIdList;

    public void onClick(GameObject obj)
    {
        // A new list per click keeps the request from carrying ids from earlier clicks.
        friendIdList = new List<string>();
        friendIdList.Add(itemCtrl.playerData.Id_I);

        uiRootCtrl = itemCtrl.uiRootCtrl;
        HttpRequest request = HttpRequest.createInstance(typeof(MSocialOperation));
        request.HandleMessage = handleMessage;

        MSocialOperation message = request.RequestData as MSocialOperation;
        message.OpType = MSocialOperationConstants.GET_DIAMOND;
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
            // The friend is removed from the item's collect list only when the server returns that
            // friend.
            itemCtrl.removeGetDiamondList(rsp.Friend.Id_I);
        }

        if (rsp.PlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(rsp.PlayerProfile);
            UIMainController.Instance.updateRes();
        }

        object[] param = new object[1];
        IConstant constant = FennoDexApplication.getSpecItem<IConstant>("constant-14");
        // The amount shown is the configured constant truncated to an int, not a value taken from
        // the response.
        param[0] = (int)constant.Value;
        uiRootCtrl.judgeGiveandGet();
        UIManager.Instance.popErrorDlg("ui.friend.getGiftNum", param);
        K0Util.instance.checkMessageExtension(rsp);
        UIManager.waiting.hide();
    }
}
