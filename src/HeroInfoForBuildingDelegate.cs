/*
 * Opens the hero detail popup from a building info item. On click it reads the item controller two
 * levels up the hierarchy. If that item holds a hero, it pushes a Game.PopUI event for
 * UIHeroInfo_now to the home root, passing the hero, the item's show list and its index with
 * reason "building". Before the push it also stores the item's data under
 * "current_buidingInfoCtrl" in the shared application variables.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;
using com.message.thrift.city;

/// <summary>
/// 建筑信息中的英雄详情委托
/// </summary>
public class HeroInfoForBuildingDelegate : UIDelegate
{

    private Object curScene;
    public void onClick(GameObject obj)
    {
        // The controller lives on this object's grandparent, so moving the button elsewhere in the
        // hierarchy breaks this lookup.
        UIBuildingInfoItemController itemCtrl = transform.parent.parent.gameObject.GetComponent<UIBuildingInfoItemController>();
        object obj0;
        FennoDexApplication.Instance.Variables.TryGetValue("current_scene", out obj0);
        string roomname = obj0 as string;
        // Items without a hero ignore the click.
        if (itemCtrl.heroData != null)
        {
            GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
            Dictionary<string, object> param = new Dictionary<string, object>();
            GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
            LuaUtil.setGameEventParam(evt, "uiName", "UIHeroInfo_now");
            LuaUtil.setGameEventParam(evt, "bundleName", "Global");
            param.Add("heroData", itemCtrl.heroData);
            param.Add("reason", "building");
            param.Add("showList", itemCtrl.showList);
            param.Add("index", itemCtrl.heroIndex);
            LuaUtil.setValueWithKeyToDictionary<string>(FennoDexApplication.Instance.Variables, "current_buidingInfoCtrl", itemCtrl.data);
            LuaUtil.setGameEventParam(evt, "param", param);
            EventManager.Instance.pushEvent(evt, homeRoot);
        }
    }

}
