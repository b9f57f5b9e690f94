/*
 * Looks up a player by the nickname typed into the friend list's input and, if the server returns
 * one, pops the UIFriendFind screen with that player's data. A search for the player's own
 * nickname is dropped before any request is sent. The handler stops early with an error dialog
 * when the found player's request list or friend list already holds the local player's id, and
 * every handler path hides the waiting indicator.
 */
using com.message.thrift.city;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendFindDelegate : UIDelegate
{
    private string nickName;
    public UIFriendListController friendListCtrl;
    public UIFriendListController uiRootCtrl;

    public void onClick(GameObject obj)
    {

        nickName = friendListCtrl.friendId.value;
        // Comparing against the own profile's nickname avoids searching for oneself; no dialog is
        // shown in that case.
        if (nickName == friendListCtrl.playerProfile.NickName_K)
            return;

        HttpRequest request = HttpRequest.createInstance(typeof(MSocialOperation));
        request.HandleMessage = handleMessage;


        MSocialOperation message = request.RequestData as MSocialOperation;
        message.OpType = MSocialOperationConstants.FINDFRIEND;
        message.NickName = nickName;
        HttpTransport.Instance.post(request);
        UIManager.waiting.show();
    }

    private void handleMessage(IRequest req)
    {
        MSocialOperation rsp = MessageUtil.getResponseData(req) as MSocialOperation;

        // A null Friend means no match, so only the waiting indicator is cleared.
        if (rsp.Friend == null)
        {
            UIManager.waiting.hide();
            return;
        }

        if (rsp.Friend.RequestFriendList.Count != 0)
        {
            // The local id in the found player's request list means a request was already sent.
            if (rsp.Friend.RequestFriendList.Contains(friendListCtrl.playerProfile.Id_I))
            {
                UIManager.Instance.popErrorDlg("error.have send this request");
                UIManager.waiting.hide();
                return;
            }
        }

        //是否在 好友列表
        if (rsp.Friend.PlayerList.Count != 0)
        {
            if (rsp.Friend.PlayerList.Contains(friendListCtrl.playerProfile.Id_I))
            {
                UIManager.Instance.popErrorDlg("ui.mail.message.byfreind");
                UIManager.waiting.hide();
                return;
            }
        }

        GameObject rootParent = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        GameEvent gamePopEvt = LuaUtil.createGameEvent("Game.PopUI");
        gamePopEvt.Param.Add("uiName", "UIFriendFind");
        gamePopEvt.Param.Add("bundleName", "Home");

        // The popped screen receives the found player and the friend list controller through this
        // nested dictionary.
        Dictionary<string, object> tempParam = new Dictionary<string, object>();
        tempParam.Add("playerData", rsp.Friend);
        tempParam.Add("UICtrl", uiRootCtrl);


        gamePopEvt.Param.Add("param", tempParam);
        EventManager.Instance.pushEvent(gamePopEvt, rootParent);

        UIManager.waiting.hide();

    }
}
