/*
 * Buttons for a finished building. onClick stores the building data as SelectedBuilding, turns the
 * last digit of the selected button name into a ButtonType, and pushes a Game.PopUI event for the
 * matching Home UI. onStart toggles the three buttons and hides buttons 2 and 3 in a friend's
 * home. It also hides button 2 for buildings whose BuildAttribute is 6.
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
using com.model.bean.game.spec;
using com.model.thrift.game;

public class BuildedButtonController : BuildButtonController
{
    public GameObject button1 = null;
    public GameObject button2 = null;
    public GameObject button3 = null;

    public enum ButtonType
    {
        BT_ENTER_BUILDING = 1,
        BT_UPGRADE_BUILDING = 2,
        BT_REBUILD_BUILDING = 3,
    }

    public override void onClick()
    {
        LuaUtil.setValueWithKeyToDictionary<string>(FennoDexApplication.Instance.Variables, "SelectedBuilding", buildCtrl.data);
        // During the tutorial with no selection, the name defaults to "anniu1", which opens the
        // building info UI.
        if (seclectButtonName == null && NewbFSM.instance.isRunning)
        {
            seclectButtonName = "anniu1";
        }
        // Only the last character is parsed, so "anniu2" gives 2, which is BT_UPGRADE_BUILDING.
        // Digits outside 1 to 3 fall to default and do nothing, and a non-digit makes int.Parse
        // throw a FormatException.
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
            case ButtonType.BT_UPGRADE_BUILDING:
                GameEvent evt2 = LuaUtil.createGameEvent("Game.PopUI");
                evt2.Param.Add("uiName", "UIBuildingUP");
                evt2.Param.Add("bundleName", "Home");
                evt2.Param.Add("param", buildCtrl);
                EventManager.Instance.pushEvent(evt2, homeRoot);
                break;
            case ButtonType.BT_REBUILD_BUILDING:

                GameEvent evt3 = LuaUtil.createGameEvent("Game.PopUI");
                evt3.Param.Add("uiName", "UICreateBuilding");
                evt3.Param.Add("bundleName", "Home");
                evt3.Param.Add("param", buildCtrl);
                EventManager.Instance.pushEvent(evt3, homeRoot);
                break;
            default:
                break;
        }
    }

    public override void onStart()
    {
        bool isFriendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        // yuanquan1 reads button1's state before button1 toggles, so both end up in the same
        // state.
        yuanquan1.SetActive(!button1.activeSelf);
        button1.SetActive(!button1.activeSelf);
        if(isFriendHome){
            button2.SetActive(false);
            button3.SetActive(false);
        }else{
        button2.SetActive(!button2.activeSelf);
        button3.SetActive(!button3.activeSelf);
         }
         IBuilding building = (FennoDexApplication.getSpecItem<IBuilding>(buildCtrl.data.RefId));
         // This check comes after the friend-home branch, so attribute 6 hides button2 in either
         // case.
         if(building.BuildAttribute == 6){
             button2.SetActive(false);
         }
    }
}
