/*
 * Handles the upgrade button: if the player's first resource covers the next level's first build
 * price, it runs Game.ConfirmUpgradeBuilding with the panel controller; otherwise Game.BuyField
 * opens the shop.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.UI;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Event;
using FennoDex.Util;

public class BuildingUpgradeDelegate:UIDelegate
{
    public UIBuildingupController uiCtrl;
    
    public BuildingUpgradeDelegate ()
    {
    }

    public void onClick(GameObject obj)
    {        
        DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

        // A balance equal to the price passes, e.g. 1000 held against 1000 gives 0, which is not
        // below zero.
        if ((player.CurRes[0] - uiCtrl.nextBuildingInfo.BuildPrice[0]) < 0)
        {
            GameEvent OpenShopEvent = LuaUtil.createGameEvent("Game.BuyField");
            EventManager.Instance.pushEventAndExcute(OpenShopEvent, uiCtrl.gameObject);
        }
        else
        {
            GameEvent upgradeEvent = LuaUtil.createGameEvent("Game.ConfirmUpgradeBuilding");
            upgradeEvent.Param.Add("uiCtrl", uiCtrl);
            EventManager.Instance.pushEventAndExcute(upgradeEvent, uiCtrl.gameObject);            
        }
    }
}
