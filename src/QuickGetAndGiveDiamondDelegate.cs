/*
 * Collects from and gives to friends in one step with a GET_GIVE_DIAMOND operation. The request
 * goes out only when the list controller's collect list or give list is non-empty, and only the
 * collect list is sent. When the response carries a friend list, the handler shows the total
 * collected and updates each returned friend's list item before clearing the give list.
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
using System;
using UnityEngine;

public class QuickGetAndGiveDiamondDelegate : UIDelegate
{
	public UIFriendListController uiRootCtrl;

    public void onClick(GameObject obj)
    {
        if (uiRootCtrl.getDiamondFriendIdList.Count != 0 || uiRootCtrl.giveDiamondFriendIdList.Count != 0)
        {
                HttpRequest request = HttpRequest.createInstance(typeof(MSocialOperation));
                request.HandleMessage = handleMessage;

                MSocialOperation message = request.RequestData as MSocialOperation;
                message.OpType = MSocialOperationConstants.GET_GIVE_DIAMOND;
                message.FriendIdList = uiRootCtrl.getDiamondFriendIdList;

                HttpTransport.Instance.post(request);

                UIManager.waiting.show();

        }

    }

    private void handleMessage(IRequest req)
    {
        MSocialOperation rsp = MessageUtil.getResponseData(req) as MSocialOperation;

        if (rsp.Friend != null)
        {
            K0Util.instance.updatePlayerData(rsp.Friend);
        }

        if (rsp.PlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(rsp.PlayerProfile);
            UIMainController.Instance.updateRes();
        }

        if (rsp.FriendList != null)
        {
            object[] param = new object[1];
            IConstant constant = FennoDexApplication.getSpecItem<IConstant>("constant-14");
            // The total is the collect count times the configured per-friend amount; with 3
            // friends to collect and a value of 5, the dialog shows 15.
            param[0] = (int)(uiRootCtrl.getDiamondFriendIdList.Count * constant.Value);
            UIManager.Instance.popErrorDlg("ui.friend.getGifts", param);

            foreach (DFriend friend in rsp.FriendList)
            {
                if (uiRootCtrl.getDiamondFriendIdList.Contains(friend.Id_I))
                {//当领取数量为0的时候 没有这个玩家
                    uiRootCtrl.myfriendListItme[friend.Id_I].removeGetDiamondList(friend.Id_I);
                }
                // Every returned friend is marked as given; only the friends that are also in the
                // collect list are taken off it first.
                uiRootCtrl.myfriendListItme[friend.Id_I].addGiveDiamondList(friend.Id_I);
            }
			uiRootCtrl.giveDiamondFriendIdList.Clear();
        }

        uiRootCtrl.judgeGiveandGet();

        K0Util.instance.checkMessageExtension(rsp);
        UIManager.waiting.hide();
    }
}
