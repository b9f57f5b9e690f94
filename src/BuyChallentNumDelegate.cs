/*
 * Buys extra arena challenge attempts: a click posts an arena operation request and shows the
 * waiting indicator, and the response handler writes the new attempt count into the PVP panel
 * label and then hides the indicator.
 */
using FennoDex.Util;
using FennoDex.Delegate;
using UnityEngine;
using FennoDex.Network.Http;
using FennoDex.UI;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Event;

public class BuyChallentNumDelegate : UIDelegate
{


    public void onClick(GameObject obj)
    {
        //向服务器发出请求
        HttpRequest req = HttpRequest.createInstance(typeof(MArenaOperation));
        // Assigned before the post so the reply is routed to handleHttpMessage.
        req.HandleMessage = handleHttpMessage;
        MArenaOperation request = req.RequestData as MArenaOperation;

        //操作类型，购买挑战次数
        request.OpType = MArenaOperationConstants.BUY_NUMBER;


        //发送请求
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        MArenaOperation responseObj = MessageUtil.getResponseData(req) as MArenaOperation;


        //刷新当前显示的挑战次数
        UIPvpController.Instance.challentNum.text = responseObj.ReArena.ChallentNum.ToString();


        K0Util.instance.checkMessageExtension(responseObj);
        UIManager.waiting.hide();
        
    }

    

}
