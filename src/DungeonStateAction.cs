/*
 * Refreshes a dungeon's state from the server once a dungeon timing ends. execute reads the city
 * and dungeon controllers and the useDiamond flag from the event. onTimingFinish posts a
 * GET_DUMGEON_INFO request. handleHttpMessage stores the returned city, profile and dungeon,
 * updates both controllers and the coin label, finishes the action and plays an unlock sound.
 */
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;

using FennoDex.Application;
using FennoDex.Util;
using com.model.thrift.game;
using com.message.thrift.city;
using LitJson;
using FennoDex.UI;

public class DungeonStateAction : DungeonTimingAction
{
    // 城堡
    private HomeController cityCtrl;

    /// <summary>
    /// Set while a request is in flight, so repeated timing-finish calls post at most one request;
    /// the reply handler clears it.
    /// </summary>
    private bool sendReq;
    private bool useDiamond;

    public DungeonStateAction()
    {
        
    }

    public override void execute(IEvent e)
    {
        base.execute(e);
        cityCtrl = e.Param["cityCtrl"] as HomeController;
        dungeonCtrl = e.Param["dungeonCtrl"] as DungeonController;
        // Unboxing cast, so the event must carry a boxed bool under useDiamond.
        useDiamond = (bool)e.Param["useDiamond"];
    }

    protected override void onTimingFinish()
    {
        if (sendReq == false)
        {
            HttpRequest req = HttpRequest.createInstance(typeof(MDungeonOperation));
            req.HandleMessage = handleHttpMessage;
            MDungeonOperation reqData = req.RequestData as MDungeonOperation;
            reqData.OpType = MDungeonOperationConstants.GET_DUMGEON_INFO;
            reqData.CityId = cityCtrl.data.Id_I;
            string dungeonId = dungeonCtrl.data.Id_I;
            reqData.DungeonId = dungeonId;
            reqData.UseDiamond = useDiamond;
            HttpTransport.Instance.post(req);
            sendReq = true;
        }
    }

    private void handleHttpMessage(IRequest req)
    {
        sendReq = false;
        MDungeonOperation resData = MessageUtil.getResponseData(req) as MDungeonOperation;
        DCity city = resData.ResCity;
        // The profile and coin label are refreshed only inside the city branch, so a reply without
        // a city leaves them unchanged.
        if (city != null)
        {
            city = K0Util.instance.updatePlayerData(city) as DCity;
            cityCtrl.setData(city);
            UIMainController mainUIController = cityCtrl.mainUIObject.GetComponent<UIMainController>();
            K0Util.instance.updatePlayerData(resData.ResPlayerProfile);
            mainUIController.updateCoinLabel(resData.ResPlayerProfile);
        }

        DDungeon newDungeon = resData.ResDungeon;
        if (newDungeon != null)
        {
            // The dungeon goes into F-DungeonList when isFriendHome is true and into DungeonList
            // otherwise, and the controller receives the stored object.
            bool isFriendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
            if (isFriendHome == false)
            {
                newDungeon = K0Util.instance.updatePlayerData("DungeonList", resData.ResDungeon) as DDungeon;
            }
            else
            {
                newDungeon = K0Util.instance.updatePlayerData("F-DungeonList", resData.ResDungeon) as DDungeon;
            }
           
            dungeonCtrl.setData(newDungeon);
        }
        K0Util.instance.checkMessageExtension(resData);
        finish();
        AudioManager.instance.playSound("finish_dm_unlock", dungeonCtrl.gameObject);
    }
}
