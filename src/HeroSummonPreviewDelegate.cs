using UnityEngine;
using System.Collections.Generic;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using RC = com.message.thrift.city.MHotelOperation;
using RT = com.message.thrift.city.MHotelOperationConstants;
using com.model.thrift.game;

/// <summary>
/// 召唤预览英雄委托
/// </summary>
public class HeroSummonPreviewDelegate : UIDelegate
{
    public GameObject uiRoot;
    private string rootName;
  
    public void onClick(GameObject obj)
    {
        // The root name is kept at click time because the response arrives later and the preview
        // needs to know which screen asked.
        rootName = uiRoot.name;

        HttpRequest req = HttpRequest.createInstance(typeof(RC));
        req.HandleMessage = new RequestCallback(handleMessage);
        RC rd = req.RequestData as RC;
        // Only the operation type is sent; the server replies with the hero list to preview.
        rd.OpType = RT.PREVIEW_HEROLIST;
        HttpTransport.Instance.post(req);
    }

    void handleMessage(IRequest req)
    {
        RC rb = MessageUtil.getResponseData(req) as RC;
        GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
        evt.Param.Add("uiName", "UIPubHeroSummonPreview");
        evt.Param.Add("bundleName", "Home");
        Dictionary<string, object> param = new Dictionary<string, object>();
        // The preview pop-up comes from the Home bundle and gets the server's list without
        // changes.
        param.Add("previewList", rb.PreviewHeroList);
        param.Add("uiRootName", rootName);
        evt.Param.Add("param", param);
        EventManager.Instance.pushEvent(evt, homeRoot);
    }
}
