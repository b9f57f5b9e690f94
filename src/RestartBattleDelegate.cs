/*
 * Holds two response handlers that leave the current UI for a battle scene. Both push a
 * Game.SwitchScene event to the application object, close every open UI and hide the waiting
 * indicator. The sky handler does only that, while the world handler first stores the returned
 * level's chest count and player profile and starts level statistics.
 */
using FennoDex;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using com.message.thrift.battle;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Loader;
using K0.Native;

public class RestartBattleDelegate : UIDelegate
{

    private void handleSkyMessage(IRequest req)
    {
        GameEvent ge= LuaUtil.createGameEvent("Game.SwitchScene");
        ge.Param.Add("sceneName", "Battle-Sky");
        EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
        UIManager.Instance.popAllUI();
        UIManager.waiting.hide();
    }

    private void handleWorldMessage(IRequest req)
    {
        MEnterBattle param = MessageUtil.getResponseData(req) as MEnterBattle;
        // The chest count and the statistics both need the returned level, and are skipped when it
        // is null.
        if (param.ResLevel != null)
        {
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "chestNum", param.ResLevel.ChestNum);
        }
        if (param.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(param.ResPlayerProfile);
        }
        if (param.ResLevel != null)
        {
            GameDataStatistics.onBegin(param.ResLevel.RefId);
        }

        GameEvent ge= LuaUtil.createGameEvent("Game.SwitchScene");
        ge.Param.Add("sceneName", "Battle-World");
        EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
        UIManager.Instance.popAllUI();
        UIManager.waiting.hide();
    }
}
