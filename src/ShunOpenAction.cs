/*
 * Asks the player to confirm a dungeon operation, then sends it to the server. execute reads the
 * home and dungeon controllers and the diamond choice from the event and shows the confirm text
 * from the "string" config. On confirm, the request is posted and the action finishes without
 * waiting. The response handler merges the returned city, profile and dungeon into player data and
 * the controllers, then plays an unlock sound at the dungeon.
 */
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using com.model.thrift.game;
using com.message.thrift.city;
using UnityEngine;

public class ShunOpenAction : ConfirmAction
{
    private HomeController cityCtrl;
    private bool sendReq = false;
    private bool useDiamond;

    public DungeonController dungeonCtrl;

    public override void execute(IEvent e)
    {
        base.execute(e);

        this.cityCtrl = e.Param["cityCtrl"] as HomeController;
        this.dungeonCtrl = e.Param["dungeonCtrl"] as DungeonController;
        // The cast requires "useDiamond" to be present as a boxed bool; "cityCtrl" and
        // "dungeonCtrl" are read by cast as well.
        this.useDiamond = (bool)e.Param["useDiamond"];

        JsonData jsonData = FennoDexApplication.Instance.Config["string"] as JsonData;
        this.show(JsonUtil.getString(jsonData, "ui.do.you.use.diamond"));
    }

    #region implements of ConfirmAction

    protected override void onConfirm()
    {
        UIManager.waiting.show();
        // The request carries the city id, the dungeon id and the diamond choice. The waiting
        // indicator shown here is hidden only in handleHttpMessage.
        HttpRequest req = HttpRequest.createInstance(typeof(MDungeonOperation));
        req.HandleMessage = new RequestCallback(this.handleHttpMessage);
        MDungeonOperation data = req.RequestData as MDungeonOperation;
        data.OpType = MDungeonOperationConstants.GET_DUMGEON_INFO;
        data.CityId = this.cityCtrl.data.Id_I;
        string id = this.dungeonCtrl.data.Id_I;
        data.DungeonId = id;
        data.UseDiamond = this.useDiamond;
        HttpTransport.Instance.post(req);
        sendReq = true;
        UIManager.Instance.popUI(1, false);
        this.finish();
    }

    protected override void onCancel()
    {
        UIManager.Instance.popUI(1, false);
        this.finish();
    }

    #endregion

    /// <summary>
    /// Runs on the server response using the controllers captured in execute. The city and profile
    /// are applied only when ResCity is present, and the dungeon only when ResDungeon is present.
    /// </summary>
    private void handleHttpMessage(IRequest req)
    {
        MDungeonOperation resMessage = MessageUtil.getResponseData(req) as MDungeonOperation;
        DCity city = resMessage.ResCity;
        if (city != null)
        {
            // The returned city is merged into player data first, and the merged object is what
            // the controller receives.
            city = K0Util.instance.updatePlayerData(city) as DCity;
            cityCtrl.setData(city);
            UIMainController mainCtrl = cityCtrl.mainUIObject.GetComponent<UIMainController>();
            K0Util.instance.updatePlayerData(resMessage.ResPlayerProfile);
            mainCtrl.updateCoinLabel(resMessage.ResPlayerProfile);
        }

        DDungeon dungeon = resMessage.ResDungeon;
        if (dungeon != null)
        {
            dungeon = K0Util.instance.updatePlayerData("DungeonList", dungeon) as DDungeon;
            dungeonCtrl.setData(dungeon);
        }

        K0Util.instance.checkMessageExtension(resMessage);
        this.finish();
        UIManager.waiting.hide();

        AudioManager.instance.playSound("finish_dm_unlock", dungeonCtrl.gameObject);
    }
}
