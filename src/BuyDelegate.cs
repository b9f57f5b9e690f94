/*
 * Buys a building slot after a tap. The slot id comes from the tapped object's place in the UI
 * hierarchy, and the player's stock is checked against the slot price. If the stock covers it, a
 * building operation is posted to the server; otherwise a "Game.BuyField" event is fired. onClick
 * stores the HomeController in homeCtrl and handleHttpMessage reads it back when the response
 * arrives, so the handler depends on onClick having run first. The handler merges the returned
 * city, building and profile into the shared player data and refreshes the main UI.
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
using com.model.thrift.game;
using com.model.bean.game.spec;

public class BuyDelegate : UIDelegate
{
    public GameObject uiRoot;
    private HomeController homeCtrl;

    public void onClick(GameObject obj)
    {
        // The cast needs the "isFriendHome" entry to be present and boolean; while it is true the
        // tap does nothing.
        bool isFriendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        if (isFriendHome)
        {
            return;
        }
        GameObject ui_root = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        DCity homeData = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        UIBuildingInfoItemController buildCtrl = uiRoot.GetComponent<UIBuildingInfoItemController>();

        string parentName = transform.parent.parent.parent.parent.gameObject.name;
        string gridIndex = obj.transform.parent.parent.parent.name;
        // Both ancestor names must parse as integers, with a 1-based page number and six slots per
        // page, so page "2" and grid "3" give 6 * (2 - 1) + 3 = 9.
        int id = 6 * (int.Parse(parentName) - 1) + int.Parse(gridIndex);
        homeCtrl = ui_root.GetComponent<HomeController>();
        // Only column 1 of the resource and price arrays is compared; a stock of 50 against a slot
        // price of 40 leaves 10, so the request is sent, and equal values also pass.
        if (playerData.CurRes[1] - buildCtrl.buildingSpec.SlotPriceList[id, 1] >= 0)
        {
            HttpRequest httpRequest = HttpRequest.createInstance(typeof(MBuildingOperation));
            httpRequest.HandleMessage = handleHttpMessage;

            MBuildingOperation mBuildOperator = httpRequest.RequestData as MBuildingOperation;
            mBuildOperator.OpType = MBuildingOperationConstants.UPDATEINFO;
            mBuildOperator.BedId = id;
            mBuildOperator.UseDiamond = true;


            UIBuildingInfoItemController uiBuildInfo = uiRoot.GetComponent<UIBuildingInfoItemController>();
            UIBuildingInfoItemController bedInfo = obj.transform.parent.parent.gameObject.GetComponent<UIBuildingInfoItemController>();
            mBuildOperator.BuildingId = uiBuildInfo.data.buildingData.Id_I;

            mBuildOperator.CityId = homeCtrl.data.Id_I;
            HttpTransport.Instance.post(httpRequest);
            // The waiting overlay stays up until handleHttpMessage hides it after the response.
            UIManager.waiting.show();
        }
        else
        {
            UIManager.waiting.hide();
            GameEvent evt = LuaUtil.createGameEvent("Game.BuyField");
            EventManager.Instance.pushEventAndExcute(evt, uiRoot);
        }
    }

    private void handleHttpMessage(IRequest req)
    {
        MBuildingOperation mBuilding = MessageUtil.getResponseData(req) as MBuildingOperation;

        // Each part of the response is applied only when the server included it.
        if (mBuilding.ResCity != null)
        {
            DCity data = (DCity)K0Util.instance.updatePlayerData(mBuilding.ResCity);
            homeCtrl.setData(data);
        }

        UIMainController mainUICtrl = homeCtrl.mainUIObject.GetComponent<UIMainController>();
        if (mBuilding.ResBuilding != null)
        {
            UIBuildingInfoItemController uiBuildInfo = uiRoot.GetComponent<UIBuildingInfoItemController>();
            K0Util.instance.updatePlayerData("BuildingList", mBuilding.ResBuilding);
            
            K0Util.instance.updatePlayerData(mBuilding.ResCity);

            uiBuildInfo.uiRoot = uiBuildInfo.data;
            uiBuildInfo.data.buildingInfo(mBuilding.ResBuilding);

            mainUICtrl.updateCoinLabel(mBuilding.ResPlayerProfile);
        }
        if (mBuilding.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(mBuilding.ResPlayerProfile);
            mainUICtrl.updateRes();
        }
        K0Util.instance.checkMessageExtension(mBuilding);
        UIManager.waiting.hide();
    }
}
