/*
 * Redeems a gift code. A click reads the text in the gift controller's put field, posts it as a
 * ConversionCode MActivityOperation and shows the waiting indicator.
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
using LitJson;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.message.thrift.city;

public class ConvertGiftDelegate: UIDelegate
{
    public GameObject uiRoot;
    public void onClick(GameObject obj)
    {
        UIGiftController giftCtrl = uiRoot.GetComponent<UIGiftController>();

        DKingdom playerDKingdom = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
        
		HttpRequest req = HttpRequest.createInstance(typeof(MActivityOperation));
		req.HandleMessage = handleHttpMessage;

        

        MActivityOperation args = (MActivityOperation)req.RequestData;
        args.OpType = MActivityOperationConstants.ConversionCode;

        args.ConversionCodeId = giftCtrl.put.value.ToString();
       
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    void handleHttpMessage(IRequest req)
    {
        MActivityOperation args = MessageUtil.getResponseData(req) as MActivityOperation;
        // Any reply that reaches this handler hides the indicator and shows the sent notice; no
        // returned field is written into player data.
        UIManager.waiting.hide();
        UIManager.Instance.popErrorDlg("ui.reward.sent");

    }
}
