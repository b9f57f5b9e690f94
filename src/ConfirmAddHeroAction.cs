/*
 * Asks the player to confirm moving a hero into a building, then sends the move and refreshes home
 * state from the reply. execute takes the BuildingController from the event's param entry, the
 * string table and the HomeController, then shows the confirm text. onConfirm posts an
 * MHeroOperation with the city id, building position and hero, resets the home's hero-move flags
 * and finishes at once. handleHttpMessage later merges the returned city, hero and buildings and
 * refreshes the controllers that show them.
 */
using System.Collections.Generic;

using UnityEngine;

using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;

using LitJson;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class ConfirmAddHeroAction : ConfirmAction
{
    private BuildingController buildingCtrl;

    private JsonData str;

    private HomeController homeCtrl;

    public override void execute(IEvent e)
    {
        base.execute(e);

        object param = null;
        if (e.Param.TryGetValue("param", out param))
        {
            this.buildingCtrl = (BuildingController)param;
        }

        if (FennoDexApplication.Instance.Config.TryGetValue("string", out param))
        {
            this.str = (JsonData)param;
        }
		var homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		this.homeCtrl = homeRoot.GetComponent<HomeController>();
        this.show(JsonUtil.getString(this.str, "ui.building.isMove"));
    }

    // 确认点击
    protected override void onConfirm()
    {
        HttpRequest req = HttpRequest.createInstance(typeof(MHeroOperation));
        req.HandleMessage = new RequestCallback(handleHttpMessage);
        MHeroOperation msg = req.RequestData as MHeroOperation;
        msg.CityId = this.buildingCtrl.homeRoot.data.Id_I;
        msg.OpType = MHeroOperationConstants.HEROTOBUILDING;
        int pos = buildingCtrl.data.Position;
        msg.Pos = pos;
        msg.ResHero = this.buildingCtrl.heroData;
        HttpTransport.Instance.post(req);

        // Reset at confirm time, before the reply; handleHttpMessage resets the same flags when
        // the response arrives.
        this.homeCtrl.cameraInst.isMoveHero = false;
        this.homeCtrl.isClick(false);
        UIMainController.Instance.gameObject.SetActive(true);
        UIManager.waiting.show();

        this.hide(true);
        // The action ends before the reply, so handleHttpMessage relies only on the fields set in
        // execute.
        finish();
    }

    // 取消点击
    protected override void onCancel()
    {
        this.hide(false);
        finish();
    }

    private void handleHttpMessage(IRequest req)
    { 
        MHeroOperation msg = MessageUtil.getResponseData(req) as MHeroOperation;
       global::com.model.thrift.game.DCity cityData = msg.ResCity;
        global::com.model.thrift.game.DHero heroData = msg.ResHero;
        global::com.model.thrift.game.DBuilding buildingData = msg.ResBuilding;
        var buildList = FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;
        // Merged into BuildingList first, then the entry whose Id_I equals the hero's HomeId is
        // looked up in the live list and its controller, found by Position in buildingTable, is
        // refreshed.
        if (msg.Building != null)
        {
            K0Util.instance.updatePlayerData("BuildingList", msg.Building);
            // Uses buildingCtrl.heroData as sent, not the hero returned in the response.
            var changedBuilding = LuaUtil.getValueWithIdFromList(buildList, "Id_I", this.buildingCtrl.heroData.HomeId) as DBuilding;
            var changedBuildingController = this.homeCtrl.buildingTable[changedBuilding.Position];
            changedBuildingController.setData(changedBuilding);
        }

        // The hero leaves HeroBagList and is merged into HeroList, with the city merged between
        // the two steps.
        K0Util.instance.removePlayerData("HeroBagList", heroData);
        var newCityData = K0Util.instance.updatePlayerData(cityData) as DCity;
		var bagList = FennoDexApplication.Instance.Variables ["HeroBagList"] as List<DHero>;

        this.homeCtrl.setData(newCityData);

        K0Util.instance.updatePlayerData("HeroList", heroData);
        // The value returned by updatePlayerData, cast to DBuilding, is what the target controller
        // then displays.
        var newBuildingData = K0Util.instance.updatePlayerData("BuildingList", buildingData)as DBuilding;
        buildingCtrl.setData(newBuildingData);


        this.homeCtrl.isClick(false);
        K0Util.instance.checkMessageExtension(msg);
        this.homeCtrl.cameraInst.isMoveHero = false;
        UIMainController.Instance.gameObject.SetActive(true);
        // Pops every open UI, then hides the waiting indicator shown in onConfirm.
        UIManager.Instance.popAllUI();
        UIManager.waiting.hide();
    }
}
