/*
 * Opens the friend screen: the click posts a RANDOMFRIEND social operation, and the handler passes
 * the recommended list and the own friend list to a Game.PopUI event for UIFriend in the Home
 * bundle. The response's Friend entry, if present, refreshes local player data first.
 */
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using System.Collections.Generic;
using UnityEngine;

public class OpenFriendListDelegate : UIDelegate
{
    private List<DFriend> ownFriendList;
    private List<DFriend> recommendFriendList;

    public void onClick(GameObject obj)
    {
        HttpRequest request = HttpRequest.createInstance(typeof(MSocialOperation));
        request.HandleMessage = handleMessage;

        MSocialOperation message = request.RequestData as MSocialOperation;
        message.OpType = MSocialOperationConstants.RANDOMFRIEND;
        HttpTransport.Instance.post(request);
        UIManager.waiting.show();
    }


    private void handleMessage(IRequest req)
    {
        MSocialOperation rsp = MessageUtil.getResponseData(req) as MSocialOperation;
        recommendFriendList = rsp.RandFriendList;

        if (rsp.RandFriendList != null)
        {
            // The own friend list is taken only when the random list is non-null; otherwise the
            // field keeps its value from any earlier response, or stays null.
            ownFriendList = rsp.FriendList;
        }

        if (rsp.Friend != null)
        {
            K0Util.instance.updatePlayerData(rsp.Friend);
        }

        GameObject rootParent = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        GameEvent gamePopEvt = LuaUtil.createGameEvent("Game.PopUI");
        gamePopEvt.Param.Add("uiName", "UIFriend");
        gamePopEvt.Param.Add("bundleName", "Home");

        // Both lists go into one dictionary under fixed keys, and either may be null.
        Dictionary<string, List<DFriend>> tempParam = new Dictionary<string, List<DFriend>>();

        tempParam.Add("ownFriendList", ownFriendList);
        tempParam.Add("recommendFriendList", recommendFriendList);

        gamePopEvt.Param.Add("param", tempParam);
        EventManager.Instance.pushEvent(gamePopEvt, rootParent);

        UIManager.waiting.hide();
    }

}
