/*
 * When CurRes[1] covers the ten-draw price label parsed as an int, a click posts a ten-hero summon
 * request; otherwise it raises Game.BuyField. A waiting indicator is shown while the request is
 * out. handleMessage hides it after it has applied the city refresh, the player profile and the
 * message extension check from the reply.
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
using UnityEngine;

public class SummonTenHeroDelegate : UIDelegate
{
    /** 本UI所在的根节点 */
    public GameObject uiRoot;
    private HomeController homeCtrl;
    private UIMainController mainCtrl;
    private UIPubHeroExtractionController rootCtrl;
    /// <summary>
    /// The controllers are cached in Start, so onClick and handleMessage depend on Start having run
    /// first.
    /// </summary>
    void Start()
    {
        GameObject homeGameObj = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        homeCtrl = homeGameObj.GetComponent<HomeController>();
        mainCtrl = homeCtrl.mainUIObject.GetComponent<UIMainController>();
        this.rootCtrl = this.uiRoot.GetComponent<UIPubHeroExtractionController>();
    }
    public void onClick(GameObject obj)
    {
        DCity dCity = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        if (playerData.CurRes[1] >= int.Parse(rootCtrl.drawTenPrice.text))
        {
            HttpRequest request = HttpRequest.createInstance(typeof(MHotelOperation));
            request.HandleMessage = handleMessage;
            MHotelOperation requestData = request.RequestData as MHotelOperation;
            // Only the operation type and the city are set. This request carries no Job.
            requestData.OpType = MHotelOperationConstants.SUMMON_TEN_HERO;
            requestData.CityId = homeCtrl.data.Id_I;
            HttpTransport.Instance.post(request);
            UIManager.waiting.show();
        }
        else
        {
            GameEvent gameEvent = LuaUtil.createGameEvent("Game.BuyField");
            EventManager.Instance.pushEventAndExcute(gameEvent, this.uiRoot);
        }
    }

    private void handleMessage(IRequest req)
    {

        MHotelOperation resData = MessageUtil.getResponseData(req) as MHotelOperation;
        DCity city = resData.ResCity;
        
        if (city != null)
        {
            mainCtrl.SetGoldAndDiamondAndFriend();
        }

        if (resData.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(resData.ResPlayerProfile);
            this.mainCtrl.updateRes();
        }
        K0Util.instance.checkMessageExtension(resData);
        // The waiting indicator is hidden last, after every part of the reply has been applied.
        UIManager.waiting.hide();
    }
}
