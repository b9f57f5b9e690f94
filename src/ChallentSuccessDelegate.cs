/*
 * Reports a won challenge. It posts a kingdom operation with a fixed enemy id literal; on response
 * it replaces the shared "KingdomList" with the returned list and hides the waiting overlay.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Event;
using FennoDex.UI;
using com.message.thrift.city;


public class ChallentSuccessDelegate : UIDelegate
{
    public void onClick(GameObject obj)
    {
        HttpRequest httpRequest = HttpRequest.createInstance(typeof(MKingdomOperation));
        httpRequest.HandleMessage = handleHttpMessage;

        MKingdomOperation mKingdom = httpRequest.RequestData as MKingdomOperation;
        mKingdom.OpType = MKingdomOperationConstants.CHALLENGE_SUCCESS;
        mKingdom.EnemyId = "237a94d6-d63c-40bc-bd9d-7123cfcee9f6";
        HttpTransport.Instance.post(httpRequest);
        // The overlay is shown here and hidden in handleHttpMessage once the server answers.
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        MKingdomOperation mKingdom = MessageUtil.getResponseData(req) as MKingdomOperation;
        K0Util.instance.updatePlayerDataList("KingdomList", mKingdom.ResKingdomList);
        K0Util.instance.checkMessageExtension(mKingdom);
        UIManager.waiting.hide();
    }
}
