/*
 * Creates or rebuilds a building. If SelectedBuilding is present in Variables, onClick posts a
 * REBUILD MBuildingOperation for that building; otherwise it posts a CREATE. Both take the
 * building RefId from the clicked object on the UICreateBuildingController and the choice from the
 * clicked parent's name. handleHttpMessage stores the returned building and city and then updates
 * or creates the building in the home scene, depending on isRebuild. It also records a statistics
 * event, refreshes the top bar and closes all views. The waiting indicator is shown before posting
 * and hidden at the end of the handler.
 */
using UnityEngine;
using System.Collections.Generic;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Delegate;

public class CreateBuildingDelegate : UIDelegate {

    public GameObject myRoot;
    /// <summary>
    /// Set on rebuild and cleared on create, so each reply is handled according to the last
    /// request sent.
    /// </summary>
    bool isRebuild = false;
    private GameObject root;

    public void onClick(GameObject obj)
    {
        // The parent's name must be a number; it is parsed below and shifted to a zero-based
        // choice. For example, a parent named 2 sends Choice 1, and a non-numeric name makes
        // int.Parse throw.
        string szBuildingName = obj.transform.parent.gameObject.name;
        UIChooseBuffController ctrl = myRoot.GetComponent<UIChooseBuffController>();
        var req = HttpRequest.createInstance(typeof(MBuildingOperation));
        req.HandleMessage = new RequestCallback(handleHttpMessage);
        UIManager.waiting.show();
        MBuildingOperation _requestData = req.RequestData as MBuildingOperation;

        object tempBd = null;
        // SelectedBuilding is only tested for presence, and its value must be a DBuilding or the
        // cast below throws.
        if (FennoDexApplication.Instance.Variables.TryGetValue("SelectedBuilding", out tempBd))
        {
            DBuilding bdInfo = (DBuilding)tempBd;
            isRebuild = true;

            // transData must hold a UICreateBuildingController; the name of its objClick is sent
            // as the building RefId.
            UICreateBuildingController uiCtrl = ctrl.transData as UICreateBuildingController;
            string szRefBuilding = uiCtrl.objClick.name;

            DCity cityData = FennoDexApplication.Instance.Variables["DCity"] as DCity;
            _requestData.BuildingRefId = szRefBuilding;
            _requestData.OpType = MBuildingOperationConstants.REBUILD;
            _requestData.CityId = cityData.Id_I;
            _requestData.Choice = int.Parse(szBuildingName) - 1;
            string str = bdInfo.Id_I;
            _requestData.BuildingId = str;
        }
        else
        {
            isRebuild = false;

            UICreateBuildingController uiCtrl = ctrl.transData as UICreateBuildingController;
            string szRefBuilding = uiCtrl.objClick.name;

            DCity cityData = FennoDexApplication.Instance.Variables["DCity"] as DCity;
            _requestData.BuildingRefId = szRefBuilding;
            _requestData.OpType = MBuildingOperationConstants.CREATE;
            _requestData.CityId = cityData.Id_I;
            _requestData.Choice = int.Parse(szBuildingName) - 1;
        }


        HttpTransport.Instance.post(req);
    }

    private void handleHttpMessage(IRequest req)
    {

        MBuildingOperation resp = MessageUtil.getResponseData(req) as MBuildingOperation;
        DBuilding bdInfo = resp.ResBuilding;
        DCity cityInfo = resp.ResCity;

        object tempBd = null;


        GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController homeCtrl = homeRoot.GetComponent<HomeController>();

        // The building returned by updatePlayerData, not the raw reply object, is passed on to the
        // home controller.
        DBuilding bd = (DBuilding)K0Util.instance.updatePlayerData("BuildingList", bdInfo);
       

        DCity city = (DCity)K0Util.instance.updatePlayerData(cityInfo);

        var heroBagList = resp.HeroBagList;
        if (heroBagList != null)
        {
            K0Util.instance.updatePlayerDataList("HeroList", heroBagList);
        }

        // isRebuild comes from the last click, so each reply is treated according to the most
        // recent request.
        if (isRebuild)
        {

            homeCtrl.updateBuilding(bd);

            homeCtrl.adjustBuilding(0);
        

        }
        else
        {
            homeCtrl.createBuilding(bd);
            homeCtrl.adjustBuilding(0);
        }

     

        homeCtrl.setData(city);
	
        K0Util.instance.checkMessageExtension(resp);

        Dictionary<string, object> buildParam = new Dictionary<string, object>();
        // The statistics event carries the building's RefId under buildId.
        buildParam.Add("buildId", bdInfo.RefId);
        K0.Native.GameDataStatistics.onEvent(K0.Native.GameDataStatistics.EVENTID_CREATE_BUILDING, buildParam);

        GameObject _homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController _homeCtrl = _homeRoot.GetComponent<HomeController>();
        UIMainController _mainCtrl = _homeCtrl.mainUIObject.GetComponent<UIMainController>();

        _mainCtrl.SetGoldAndDiamondAndFriend();
        if (resp.ResPlayerProfile != null)
        {
			K0Util.instance.updatePlayerData(resp.ResPlayerProfile);
			_mainCtrl.updateRes();
        }
        // All open views are closed before the waiting indicator is hidden.
        UIManager.Instance.popAllUI();
        // 关闭Loading动画
        UIManager.waiting.hide();
    }

}
