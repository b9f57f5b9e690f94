/*
 * Starts a battle from the combat preparation screen. A click reads the chosen team from the
 * shared Variables dictionary, posts an MEnterBattle request whose contents depend on the
 * controller's battleType, and shows the waiting indicator. The reply goes to handleWorldMessage
 * or handleKingMessage. Each stores the returned player data, pushes a Game.SwitchScene event for
 * its battle scene, closes all open UI and hides the waiting indicator. Variables is the shared
 * state: it is read before the request and written after the reply.
 */
using System;
using FennoDex.Delegate;
using UnityEngine;
using FennoDex.Application;
using com.model.thrift.game;
using com.message.thrift.battle;
using FennoDex.Util;
using System.Collections.Generic;
using com.message.thrift.login;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.UI;
using K0.Native;
using FennoDex.Event;

public class ToBattleDelegate : UIDelegate
{
    /// <summary>
    /// Screen controller that supplies battleType; it must be assigned before onClick runs, because
    /// both branches read it.
    /// </summary>
    public UICombatPrepareController uiRootCtrl;

    public ToBattleDelegate()
    {

    }

    public void onClick(GameObject obj)
    {
        Dictionary<String, String> team_dict = FennoDexApplication.Instance.Variables["team"] as Dictionary<String, String>;
        // With no hero picked, nothing is sent and the waiting indicator is never shown.
        if (team_dict.Count == 0)
        {
            return;
        }
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // Only the world and king battle types send a request; any other type makes the click do
        // nothing.
        if (uiRootCtrl.battleType == BattleType.BT_PVE_WORLD)  //主线战斗入口
        {
            HttpRequest req = HttpRequest.createInstance(typeof(MEnterBattle));
            MEnterBattle requestData = req.RequestData as MEnterBattle;
            // The team list takes the dictionary's values in enumeration order; the keys are not
            // sent.
            List<String> team = new List<string>(team_dict.Values);
            DCity dCity = FennoDexApplication.Instance.Variables["DCity"] as DCity;
            object currentLevel = FennoDexApplication.Instance.Variables["current_level"];
            DLevel level = currentLevel as DLevel;
            req.HandleMessage = handleWorldMessage;
            requestData.OpType = MEnterBattleConstants.ENTER_BATTLE_WORLD;
            // The world request also carries the current level, city and dungeon ids read from
            // Variables, so those entries must be set before this branch runs.
            requestData.LevelId = level.Id_I;
            requestData.CityId = dCity.Id_I;
            requestData.DungeonId = (string)FennoDexApplication.Instance.Variables["CurDungeonId"];
            requestData.TeamList = team;
            HttpTransport.Instance.post(req);
            UIManager.waiting.show();
        }
        else if (uiRootCtrl.battleType == BattleType.BT_PVE_KING)//皇座战斗入口
        {
            HttpRequest req = HttpRequest.createInstance(typeof(MEnterBattle));
            MEnterBattle requestData = req.RequestData as MEnterBattle;
            req.HandleMessage = handleKingMessage;
            requestData.OpType = MEnterBattleConstants.ENTER_BATTLE_KING;
            // The king request carries only the operation type and the team; no level, city or
            // dungeon id is set.
            requestData.TeamList = new List<string>(team_dict.Values);
            HttpTransport.Instance.post(req);
            UIManager.waiting.show();
        }

    }

    //主线战斗处理类
    private void handleWorldMessage(IRequest req)
    {
        MEnterBattle responseData = MessageUtil.getResponseData(req) as MEnterBattle;
        if (responseData.ResLevel != null)
        {
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "chestNum", responseData.ResLevel.ChestNum);
        }
        if (responseData.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(responseData.ResPlayerProfile);
        }
        // ResLevel may be absent from the world reply, so the statistics begin is recorded only
        // when a level is present.
        if (responseData.ResLevel != null)
        {
            GameDataStatistics.onBegin(responseData.ResLevel.RefId);
        }
        GameEvent switchEvent = LuaUtil.createGameEvent("Game.SwitchScene");
        switchEvent.Param.Add("sceneName", "Battle-World");
        EventManager.Instance.pushEvent(switchEvent, FennoDexApplication.Instance.gameObject);
        // All UI is popped and the waiting indicator hidden only after the scene switch event has
        // been queued.
        UIManager.Instance.popAllUI();
        UIManager.waiting.hide();
    }

    //皇座战斗处理类
    private void handleKingMessage(IRequest req)
    {
        MEnterBattle responseData = MessageUtil.getResponseData(req) as MEnterBattle;
        if (responseData.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(responseData.ResPlayerProfile);
        }
        GameEvent switchEvent = LuaUtil.createGameEvent("Game.SwitchScene");
        switchEvent.Param.Add("sceneName", "Battle-King");
        EventManager.Instance.pushEvent(switchEvent, FennoDexApplication.Instance.gameObject);
        UIManager.Instance.popAllUI();
        UIManager.waiting.hide();
        // Unlike the world path, the king path also deactivates the main UI object.
        UIMainController.Instance.gameObject.SetActive(false);
    }


}
