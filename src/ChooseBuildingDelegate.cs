/*
 * Selects a building in the build menu. It takes the building spec from the item controller and
 * passes it, with the tapped object, to the UICreateBuildingController six levels up. In rebuild
 * mode it also asks that controller for the needed materials, then shows this item's selection
 * frame. The chosen spec is kept in buildData.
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


public class ChooseBuildingDelegate : UIDelegate
{

    public GameObject rootCtrl;
    public GameObject selectFrame;
    private GameObject rootController;
    private DCity cityData;

    public void onClick(GameObject obj)
    {
        UICreateBuildingItemController ctrl = rootCtrl.GetComponent<UICreateBuildingItemController>();
        
        // The fixed depth ties this delegate to the prefab layout; adding or removing a parent
        // between the item and the create panel changes which object is found.
        rootController = transform.parent.parent.parent.parent.parent.parent.gameObject;
        UICreateBuildingController createCtrl = rootController.GetComponent<UICreateBuildingController>();
        buildData = ctrl.data;
        createCtrl.setBuildInfo(buildData, obj);
        if (createCtrl.isRebuid)
        {
            createCtrl.needMateral(buildData);
        }
        selectFrame.SetActive(true);
        
    }

    public IBuilding buildData { get; set; }

    void handleHttpMessage(IRequest req)
    {
        MBuildingOperation mBuilding = MessageUtil.getResponseData(req) as MBuildingOperation;
        DBuilding dBuilding = mBuilding.ResBuilding;
        
        GameObject ui_root = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController Ctrl = ui_root.GetComponent<HomeController>();
        DBuilding homeBuilding = K0Util.instance.updatePlayerData(dBuilding) as DBuilding;
        Ctrl.createBuilding(homeBuilding);
        
        K0Util.instance.checkMessageExtension(mBuilding);
    }
}
