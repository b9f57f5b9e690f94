/*
 * Tells the server that an arena fight was won by posting a SUCCESS MArenaOperation carrying the
 * opponent stored under "enemyArena". The reply is only passed to checkMessageExtension, and
 * nothing else is taken from it before the waiting indicator is hidden.
 */
using System;
using UnityEngine;
using FennoDex.Network.Http.Request;
using FennoDex;
using com.message.thrift.city;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Util;
using com.model.thrift.game;
using FennoDex.Application;

public class ArenaSuccessDelegate : FennoDex.Delegate.UIDelegate
{
    public void onClick(GameObject obj)
    {
        var httpRequest = HttpRequest.createInstance(typeof(MArenaOperation));
        httpRequest.HandleMessage = this.handleHttpMessage;
        var request = httpRequest.RequestData as MArenaOperation;
        request.OpType = MArenaOperationConstants.SUCCESS;
        DArena enemy = FennoDexApplication.Instance.Variables["enemyArena"] as DArena;
        request.ReArena = enemy;
        HttpTransport.Instance.post(httpRequest);
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        var response = MessageUtil.getResponseData(req) as MArenaOperation;
        K0Util.instance.checkMessageExtension(response);
        UIManager.waiting.hide();
    }
}
