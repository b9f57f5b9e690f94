/*
 * Asks the server for a building's state when its timed action finishes, then applies the reply.
 * onFinish posts a GETSTATE request for this city and building without diamonds and does not
 * finish the action itself. handleHttpMessage merges the returned player profile, city and
 * building into player data and refreshes the main UI and the city controller; only after that
 * does it call finish and play the completion sound. sendReq stays true from the post until the
 * reply, so repeated onFinish calls send one request.
 */
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using com.message.thrift.city;
using com.model.thrift.game;

public class BuildingStateAction : BuildingTimingAction {

    private HomeController cityCtrl;
    private BuildingController nbuildingCtrl;
    private DBuilding building;
    private bool sendReq=false;

    public BuildingStateAction()
    {
    }

     
    public override void execute(IEvent e)
    {
        base.execute(e);
        cityCtrl = e.Param["cityCtrl"] as HomeController;
        // buildingObject comes from the base class and must carry a BuildingController, because
        // onFinish reads that controller's data.
        nbuildingCtrl = buildingObject.GetComponent<BuildingController>();

        initBuildingData();
    }

    private void initBuildingData()
    {
        if (nbuildingCtrl != null)
        {
            building = nbuildingCtrl.data;
        }
    }

    /// <summary>
    /// Re-reads the building data after a pause so building points at the controller's current data
    /// object.
    /// </summary>
    public override void resume()
    {
        base.resume();
        initBuildingData();
    }

    public override void onFinish()
    {
        if (!sendReq)
        {
            HttpRequest req = HttpRequest.createInstance(typeof(MBuildingOperation));
            req.HandleMessage = handleHttpMessage;
            MBuildingOperation request = req.RequestData as MBuildingOperation;
            request.OpType = MBuildingOperationConstants.GETSTATE;
            request.CityId = cityCtrl.data.Id_I;
            string id = nbuildingCtrl.data.Id_I;
            request.BuildingId = id;
            request.UseDiamond = false;
            HttpTransport.Instance.post(req);
            sendReq = true;
            if (BuildingController.curShowButtonBuilding != null) {
                BuildingController.curShowButtonBuilding.hideButton();
            }
        }
    }

    private void handleHttpMessage(IRequest req)
    {
        sendReq = false;
        MBuildingOperation response = FennoDex.Util.MessageUtil.getResponseData(req) as MBuildingOperation;
        DCity responseCity = response.ResCity;
        UIMainController uiMain = UIMainController.Instance;
        if (response.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(response.ResPlayerProfile);
            uiMain.updateRes();
        }

        if (responseCity != null) {
            // The city controller receives the object that updatePlayerData returns, not the raw
            // response; the building below is handled the same way.
            responseCity = (DCity)K0Util.instance.updatePlayerData(responseCity);
            cityCtrl.setData(responseCity);
        }
        DBuilding resBuilding = response.ResBuilding;
        if (resBuilding != null)
        {
            resBuilding = (DBuilding)K0Util.instance.updatePlayerData("BuildingList", resBuilding);
            cityCtrl.updateBuilding(resBuilding);
            cityCtrl.adjustBuilding(0);
        }
        K0Util.instance.checkMessageExtension(response);
        finish();
        AudioManager.instance.playSound("finish-1", nbuildingCtrl.gameObject, false,1.0f);
    }
}
