/*
 * Opens the equipment upgrade panel from the equipment detail view. A click builds a Game.PopUI
 * event naming UIEquipUP in the Global bundle. It nests the source view type and the detail
 * controller's equipData in a param dictionary and pushes the event to the current scene's root
 * object.
 */
using FennoDex.Delegate;
using UnityEngine;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Network.Http;
using com.message.thrift.login;
using FennoDex.Util;
using FennoDex.Event;
using com.model.thrift.game;
using FennoDex.UI;
using LitJson;
using com.message.thrift.city;
using com.message.thrift.global;
using com.message.thrift.battle;
using System.Collections.Generic;
using K0.Native;
using com.model.bean.game.spec;
using com.model.thrift.@global;

public class ToEquipUpDelegate : UIDelegate
{
    public GameObject uiRoot;
    public ToEquipUpDelegate()
    {

    }

    public void onClick(GameObject obj)
    {
        UIEquipDetailController ctrl = uiRoot.GetComponent<UIEquipDetailController>();
        string curSceneName = FennoDexApplication.Instance.Variables["current_scene"] as string;
        // The scene root is found by appending Root to the current scene name, so a scene named
        // Home resolves the HomeRoot entry.
        GameObject sceneRoot = FennoDexApplication.Instance.Variables[curSceneName + "Root"] as GameObject;
        GameEvent gameEvent = LuaUtil.createGameEvent("Game.PopUI");
        Dictionary<string, object> param = new Dictionary<string, object>();
        gameEvent.Param.Add("uiName", "UIEquipUP");
        gameEvent.Param.Add("bundleName", "Global");
        param.Add("uiRootType", "UIEquipDetail");
        param.Add("equipData", ctrl.equipData);
        gameEvent.Param.Add("param", param);
        EventManager.Instance.pushEvent(gameEvent, sceneRoot);
    }

}
