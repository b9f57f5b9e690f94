/*
 * Buttons for a building that is not finished, offering entry to its info UI or an instant finish
 * paid in diamonds. A quick build posts an MBuildingOperation request and shows the waiting UI.
 * handleHttpMessage then applies the returned profile, city and building and closes the waiting
 * UI. onStart sets visibility from the building State and the friend-home flag.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Log;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Application;
using com.message.thrift.city;
using com.model.thrift.game;

public class BuildingButtonController : BuildButtonController
{
    public GameObject button1 = null;
    public GameObject button2 = null;
    public enum ButtonType
    {
        BT_ENTER_BUILDING = 1,
        BT_QUICK_BUILD = 2,
    }

    /// <summary>
    /// quickBuild fetches this, and handleHttpMessage reads it later when the response arrives.
    /// </summary>
    private HomeController cityCtrl = null;
        
    public override void onClick()
    {
        if (seclectButtonName == null && NewbFSM.instance.isRunning)
        {
            // During the tutorial with no selection, the name defaults to "anniu2", which means
            // quick build.
            seclectButtonName = "anniu2";
        }
        ButtonType buttonType = (ButtonType)(int.Parse(seclectButtonName.Substring(seclectButtonName.Length - 1)));
        switch (buttonType)
        {
            case ButtonType.BT_ENTER_BUILDING:
                GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
                evt.Param.Add("uiName", "UIBuildingInfo-1");
                evt.Param.Add("bundleName", "Home");
                evt.Param.Add("param", buildCtrl);
                EventManager.Instance.pushEvent(evt, homeRoot);
                break;
            case ButtonType.BT_QUICK_BUILD:
                //判断是否能够建造建筑
                DPlayerProfile prof = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
                int needDiamond = 0;
                // A State of 1 costs nothing. Otherwise the remaining milliseconds are turned into
                // seconds. Because time is a long, time / 300 is integer division, so 901 seconds
                // gives 3 diamonds.
                if (buildCtrl.data.State != 1)
                {
                    long time = (buildCtrl.data.UpgradeTime - FennoDexApplication.Instance.getGlobalTime()) / 1000;
                    needDiamond = Mathf.CeilToInt(time / 300);
                } 

                //判断钻石数量
                if (prof.CurRes[1] - needDiamond < 0)
                {
                    UIManager.Instance.popErrorDlg("ui.confirm.error.diamondNotEnough");
                }else{
                    quickBuild();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sends a GETSTATE operation with UseDiamond for this city and building. The result is handled
    /// in handleHttpMessage, which also hides the waiting UI shown here.
    /// </summary>
    private void quickBuild()
    {
        cityCtrl = homeRoot.GetComponent <HomeController>();
        HttpRequest req = HttpRequest.createInstance(typeof(MBuildingOperation));
        req.HandleMessage = new RequestCallback(handleHttpMessage);
        MBuildingOperation msg = req.RequestData as MBuildingOperation;
        msg.OpType = MBuildingOperationConstants.GETSTATE;
        msg.CityId = cityCtrl.data.Id_I;
        msg.BuildingId = buildCtrl.data.Id_I;
        msg.UseDiamond = true;

        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        MBuildingOperation msg = MessageUtil.getResponseData(req) as MBuildingOperation;
        DCity city = msg.ResCity;
        UIMainController mainUI = UIMainController.Instance;

        // Each part of the response is optional. Profile, city and building are merged through
        // K0Util only when they are present, and the returned object is what gets stored.
        if (msg.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(msg.ResPlayerProfile);
            mainUI.updateRes();
        }

        if (city != null)
        {
            city = K0Util.instance.updatePlayerData(city) as DCity;
            cityCtrl.setData(city);
        }

        DBuilding building = msg.ResBuilding;
        if (building != null)
        {
            building = K0Util.instance.updatePlayerData("BuildingList", building) as DBuilding;
            buildCtrl.setData(building);
        }
        // During the tutorial, the buttons and ring are hidden once the build completes.
        if (NewbFSM.instance.isRunning)
        {
            button1.SetActive(false);
            button2.SetActive(false);
            yuanquan1.SetActive(false);
        }
        K0Util.instance.checkMessageExtension(msg);
        AudioManager.instance.playSound("finish-1",buildCtrl.gameObject,false,1);
        UIManager.waiting.hide();
    }

    public override void onStart()
    {
        bool isFriendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        // State 3 always hides button1. Any other state lets button1 follow button2.
        if (buildCtrl.data.State != 3){
             // button1 and yuanquan1 read button2 before it toggles. Outside a friend's home all
             // three end up in the same new state, for example inactive button2 makes all three
             // active. In a friend's home button2 is forced off instead.
             button1.SetActive(!button2.activeSelf);
             yuanquan1.SetActive(!button2.activeSelf);
              if(isFriendHome)            {
            button2.SetActive(false);
            }else{
        button2.SetActive(!button2.activeSelf);
            }
        }
        else{
            button1.SetActive(false);
            yuanquan1.SetActive(!button2.activeSelf);
             if(isFriendHome){
           button2.SetActive(false);
            }else{
        button2.SetActive(!button2.activeSelf);
            }
        }
    }

}
