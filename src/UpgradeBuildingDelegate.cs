/*
 * Sends an upgrade request for the building whose controller the building info panel holds in
 * transData, then applies the server's reply. onClick shows the waiting indicator and posts the
 * request. handleHttpMessage stores the upgraded building and, when the reply includes one, the
 * updated city; it then refreshes the home scene, hides the indicator and closes every open UI.
 */
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

/// <summary>
/// 建设
/// </summary>
public class UpgradeBuildingDelegate : UIDelegate
{
    private UIBuildingInfoController ctrl;
    public GameObject rootCtrl;

    override public void onClick(GameObject obj)
    {

        UIManager.waiting.show();
        // The panel controller is fetched from rootCtrl on the first click and reused on later
        // clicks.
        if (ctrl == null)
        {
            ctrl = rootCtrl.GetComponent<UIBuildingInfoController>();
        }
        HttpRequest request = HttpRequest.createInstance(typeof(MBuildingOperation));
        request.HandleMessage = handleHttpMessage;
        MBuildingOperation messageRequest = request.RequestData as MBuildingOperation;
        object tdata = null;
        DCity dataCity = FennoDexApplication.Instance.Variables["DCity"] as DCity;

        messageRequest.OpType = MBuildingOperationConstants.UPGRADE;
        messageRequest.CityId = dataCity.Id_I;

        // transData must hold a BuildingController; the Id_I of its data names the building to
        // upgrade.
        BuildingController tBuilding = ctrl.transData as BuildingController;
        string tId = tBuilding.data.Id_I;
        messageRequest.BuildingId = tId;

        HttpTransport.Instance.post(request);

    }

    private void handleHttpMessage(IRequest req)
    {
        MBuildingOperation upDate = MessageUtil.getResponseData(req) as MBuildingOperation;
        DBuilding t = upDate.ResBuilding; //建筑升级后的数据
        GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController homeCtrl = homeRoot.GetComponent<HomeController>();
        //clientData 更新建筑数据
        DBuilding bdata = (DBuilding)K0Util.instance.updatePlayerData("BuildingList", t);
        // The city is stored only when the response includes one.
        if (upDate.ResCity != null)
        {
            K0Util.instance.updatePlayerData(upDate.ResCity);
        }

        homeCtrl.updateBuilding(t);
        //调用中间主建筑刷新方法
        homeCtrl.adjustBuilding(0);

        K0Util.instance.checkMessageExtension(upDate);
        UIManager.waiting.hide();
        // popAllUI closes the info panel and any other open UI once the upgrade is applied.
        UIManager.Instance.popAllUI();

    }
}
