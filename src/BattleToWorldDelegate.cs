/*
 * Leaves a finished battle by pushing a Game.SwitchScene event chosen from the battle type, then
 * pops all open UI. Two reply handlers are also defined: one applies a dungeon operation result
 * and returns Home, the other stores arena data with the enemy list ordered by rank and goes to
 * the PvP scene.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.model.thrift.game;

public class BattleToWorldDelegate:UIDelegate
{
    public BattleToWorldDelegate()
    {
        
    }

    public void onClick(GameObject obj)
    {
        GameObject battleObject = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
        BattleController battleCtrl = battleObject.GetComponent<BattleController>();
        switch (battleCtrl.battleType)
        {
            // World battles return to World, except levels whose spec Type is 2, which go to Home.
            case BattleType.BT_PVE_WORLD:
                string switchScene = "World";
                BattlePVEWorldController pveCtrl = battleCtrl as BattlePVEWorldController;
                if (pveCtrl.levelSpec.Type == 2)
                {
                    switchScene = "Home";
                }
                GameEvent backEvent = LuaUtil.createGameEvent("Game.SwitchScene");
                backEvent.Param.Add("sceneName", switchScene);
                EventManager.Instance.pushEvent(backEvent, FennoDexApplication.Instance.gameObject);
                break;
            case BattleType.BT_PVE_SKY:
                GameEvent backSkyEvent = LuaUtil.createGameEvent("Game.SwitchScene");
                backSkyEvent.Param.Add("sceneName", "Sky");
                EventManager.Instance.pushEvent(backSkyEvent, FennoDexApplication.Instance.gameObject);
                break;

            case BattleType.BT_PVE_KING:
                GameEvent kingEvent = LuaUtil.createGameEvent("Game.SwitchScene");
                kingEvent.Param.Add("sceneName", "KingScene");
                EventManager.Instance.pushEvent(kingEvent, FennoDexApplication.Instance.gameObject);
                break;

            case BattleType.BT_PVP_ARENA:
                GameEvent pvpEvent = LuaUtil.createGameEvent("Game.SwitchScene");
                pvpEvent.Param.Add("sceneName", "PvpScene");
                EventManager.Instance.pushEvent(pvpEvent,FennoDexApplication.Instance.gameObject);
                break;

            // Other battle types push no scene event, though the UI is still cleared below.
            default:
                break;
        }

        UIManager.Instance.popAllUI();
    }

    /// <summary>
    /// Applies only the parts of the reply that are present, then switches to Home.
    /// </summary>
    private void handleHomeMessage(IRequest req)
    {
        MDungeonOperation ret = MessageUtil.getResponseData(req) as MDungeonOperation;
        if (ret.ResDungeon != null)
        {
            K0Util.instance.updatePlayerData("DungeonList", ret.ResDungeon);
        }
        if (ret.ResCity != null)
        {
            K0Util.instance.updatePlayerData(ret.ResCity);
        }
        if (ret.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(ret.ResPlayerProfile);
        }
        GameEvent battleBackEvent = LuaUtil.createGameEvent("Game.SwitchScene");
        battleBackEvent.Param.Add("sceneName","Home");
        EventManager.Instance.pushEvent(battleBackEvent, FennoDexApplication.Instance.gameObject);

        K0Util.instance.checkMessageExtension(ret);
        UIManager.waiting.hide();
    }

    /// <summary>
    /// Stores the player's own arena entry, appends ReArenaList to TenArenaList, sorts the merged
    /// list with comPare and saves it as RandEnemyList before switching to the PvP scene.
    /// </summary>
    private void handleHttpMessage(IRequest req)
    {
        MArenaOperation obj = MessageUtil.getResponseData(req) as MArenaOperation;

        if (obj.ReArena != null)
        {
            FennoDexApplication.Instance.Variables["selfArena"] = obj.ReArena;
        }

        if (obj.ReArenaList != null)
        {
            foreach (DArena arena in obj.ReArenaList)
            {
                obj.TenArenaList.Add(arena);
            }

            obj.TenArenaList.Sort(comPare);

            LuaUtil.setValueWithKeyToDictionary<string>(FennoDexApplication.Instance.Variables, "RandEnemyList", obj.TenArenaList);
        }

        GameEvent backEvent = LuaUtil.createGameEvent("Game.SwitchScene");
        backEvent.Param.Add("sceneName", "PvpScene");
        EventManager.Instance.pushEvent(backEvent, FennoDexApplication.Instance.gameObject);

        K0Util.instance.checkMessageExtension(obj);

        UIManager.waiting.hide();
    }

    /// <summary>
    /// Higher Ranking_K comes first: 10 against 3 returns -1, so 10 is placed before 3.
    /// </summary>
    private int comPare(DArena left, DArena right)
    {
        if (left.Ranking_K > right.Ranking_K)
        {
            return -1;
        }
        else if (left.Ranking_K < right.Ranking_K)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
