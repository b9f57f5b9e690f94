/*
 * Fetches the summon preview hero list from the server and shows it in a popup. A click remembers
 * uiRoot's name and posts an MHotelOperation of type PREVIEW_HEROLIST. The reply handler pushes a
 * Game.PopUI event for UIPubHeroSummonPreview from the Home bundle to the home root, passing the
 * preview list and that remembered name.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using com.message.thrift.city;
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
        // Captured at click time because the handler runs later and passes it on as uiRootName.
        rootName = uiRoot.name;

        HttpRequest req = HttpRequest.createInstance(typeof(MHotelOperation));
        req.HandleMessage = new RequestCallback(handleMessage);
        MHotelOperation rd = req.RequestData as MHotelOperation;
        rd.OpType = MHotelOperationConstants.PREVIEW_HEROLIST;
        HttpTransport.Instance.post(req);
    }

    void handleMessage(IRequest req)
    {
        MHotelOperation rb = MessageUtil.getResponseData(req) as MHotelOperation;
        GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
        evt.Param.Add("uiName", "UIPubHeroSummonPreview");
        evt.Param.Add("bundleName", "Home");
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("previewList", rb.PreviewHeroList);
        param.Add("uiRootName", rootName);
        evt.Param.Add("param", param);
        EventManager.Instance.pushEvent(evt, homeRoot);
    }
}
