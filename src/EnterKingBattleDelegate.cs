/*
 * Reports a won kingdom competition. A click sends COMPETITION_SUCCESS with the Id_I of the
 * kingdom stored as EnemyKingdom. The reply's kingdom data replaces the player's before one UI
 * layer is popped.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Network;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Event;
using FennoDex.Util;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.message.thrift.city;

public class EnterKingBattleDelegate: UIDelegate
{
    public void onClick(GameObject obj)
    {
        DKingdom playerDKingdom = FennoDexApplication.Instance.Variables["EnemyKingdom"] as DKingdom;

		HttpRequest req = HttpRequest.createInstance(typeof(MKingdomOperation));
		req.HandleMessage = handleHttpMessage;
        MKingdomOperation args = (MKingdomOperation)req.RequestData;
        args.OpType = MKingdomOperationConstants.COMPETITION_SUCCESS;
        args.EnemyId = playerDKingdom.Id_I;
        // Difficulty is fixed at 1 for every request sent from here.
        args.Difficulty = 1;

        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    void handleHttpMessage(IRequest req)
    {
        MKingdomOperation args = (MKingdomOperation)MessageUtil.getResponseData(req);

        K0Util.instance.updatePlayerData(args.ResKingdom);

		UIManager.Instance.popUI(1, true);

        // Extension messages are handled after the popup closes and before the waiting indicator
        // is hidden.
        K0Util.instance.checkMessageExtension(args);
        UIManager.waiting.hide();
    }
}
