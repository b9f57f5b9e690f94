/*
 * Handles a lost battle when the timed invoke fires: it stops the music, finds the
 * BattleController under "BattleRoot" and reports the loss according to the battle type. World
 * battles post COMBAT_FAILED with the health and mana ratios of every monster and hero. King
 * battles post COMPETITION_LOSE, and arena battles send no request. Each of these three paths ends
 * with a "Game.PopUI" event for "UICombatLose" in the "Battle" bundle; on the two server paths it
 * is pushed only after the reply is handled. Other battle types do nothing before
 * base.handleInvoke.
 */
using System.Collections.Generic;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using com.message.thrift.city;
using com.message.thrift.battle;
using com.message.thrift;
using com.model.thrift.game;
using com.model.bean.game.spec;
using LitJson;
using UnityEngine;
using K0;
using K0.Native;

// 战斗失败
public class CombatFailedAction : TimingAction
{
    private BattleController battleCtrl;

    public CombatFailedAction() : base() { }

    public override void execute(IEvent e)
    {
        base.execute(e);
    }

    protected override void handleInvoke()
    {
        AudioManager.instance.stopMusic();
        GameObject battleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
        // Kept in a field because battleWorldFinish, battlePVPFinish and handleWorldMessage read
        // it too.
        battleCtrl = battleRoot.GetComponent<BattleController>();

        AudioManager.instance.stopMusic();

        switch (battleCtrl.battleType) {
            case BattleType.BT_PVE_WORLD:
                battleWorldFinish();
                break;
            case BattleType.BT_PVE_KING:
                battleKingFinish();
                break;
            case BattleType.BT_PVP_ARENA:
                battlePVPFinish();
                break;
            default:
                break;
        }
        // The base call comes after the switch, so the request or popup is issued before
        // base.handleInvoke runs.
        base.handleInvoke();
    }

    // 世界地图战斗失败
    private void battleWorldFinish() {
        BattlePVEWorldController worldCtrl = battleCtrl as BattlePVEWorldController;
        Dictionary<string, double> monsterHpMap = new Dictionary<string, double>();
        foreach (BattleMonsterController monster in worldCtrl.enemyList)
        {
            // Each value is the ratio curBattle[2] / getBattleProperty(3); with floating values
            // 450 and 1800 that gives 0.25. Dictionary.Add throws if two monsters share a data Id.
            double deltaHp = (monster.curBattle[2]) / monster.getBattleProperty(3);
            monsterHpMap.Add(monster.data.Id, deltaHp);
        }

        Dictionary<string, double> teamHpMap = new Dictionary<string, double>();
        Dictionary<string, double> teamMpMap = new Dictionary<string, double>();
        foreach (BattleHeroController hero in worldCtrl.teamList) {
            double deltaHp = (hero.curBattle[2]) / hero.getBattleProperty(3);
            // Heroes are keyed by data.Id_I and monsters by data.Id; the mana ratio divides
            // curBattle[3] by getBattleProperty(4) in the same way.
            teamHpMap.Add(hero.data.Id_I, deltaHp);

            double deltaMp = (hero.curBattle[3]) / hero.getBattleProperty(4);
            teamMpMap.Add(hero.data.Id_I, deltaMp);
        }

        DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;

        HttpRequest httpReq = HttpRequest.createInstance(typeof(MFinishBattle));
        httpReq.HandleMessage = handleWorldMessage;

        MFinishBattle req = httpReq.RequestData as MFinishBattle;
        req.OpType = MFinishBattleConstants.COMBAT_FAILED;
        req.TeamHpMap = teamHpMap;
        req.TeamMpMap = teamMpMap;
        req.MonsterHpMap = monsterHpMap;
        // Requires "DCity" in Variables, because the as-cast gives null otherwise and reading Id_I
        // would then throw.
        req.CityId = city.Id_I;

        HttpTransport.Instance.post(httpReq);
        UIManager.waiting.show();
    }

    // 国王战愤怒失败
    private void battleKingFinish() {

        HttpRequest httpReq = HttpRequest.createInstance(typeof(MKingdomOperation));
        httpReq.HandleMessage = handleKingMessage;

        MKingdomOperation req = httpReq.RequestData as MKingdomOperation;
        req.OpType = MKingdomOperationConstants.COMPETITION_LOSE;

        HttpTransport.Instance.post(httpReq);
        UIManager.waiting.show();
    }

    // 竞技场战斗失败
    private void battlePVPFinish() {
        // An arena loss shows the popup at once, with no server round trip and no waiting
        // indicator.
        GameEvent openEvent = LuaUtil.createGameEvent("Game.PopUI");
        openEvent.Param.Add("uiName", "UICombatLose");
        openEvent.Param.Add("bundleName", "Battle");
        EventManager.Instance.pushEvent(openEvent, battleCtrl.gameObject);
    }

    private void handleWorldMessage(IRequest req) {
        BattlePVEWorldController worldCtrl = battleCtrl as BattlePVEWorldController;
        // The loss is recorded for statistics under the level spec id before the reply is applied.
        GameDataStatistics.onFailed (worldCtrl.levelSpec.Id, "combat_lose");


        AudioManager.instance.stopMusic();
        MFinishBattle res = MessageUtil.getResponseData(req) as MFinishBattle;
        if (res.CityProfile != null) {
            K0Util.instance.updatePlayerData (res.CityProfile);
        }

        if (res.ResPlayerProfile != null) {
            K0Util.instance.updatePlayerData (res.ResPlayerProfile);
        }

        if (res.ResHeroList != null) {
            K0Util.instance.updatePlayerDataList ("HeroList", res.ResHeroList); 
        }

        // checkMessageExtension runs after all player-data updates and before the popup is pushed.
        K0Util.instance.checkMessageExtension(res);

        GameEvent openEvent = LuaUtil.createGameEvent("Game.PopUI");
        openEvent.Param.Add("uiName", "UICombatLose");
        openEvent.Param.Add("bundleName", "Battle");
        EventManager.Instance.pushEvent(openEvent, battleCtrl.gameObject);

        UIManager.waiting.hide();
    }

    private void handleKingMessage(IRequest req) {

        MKingdomOperation res = MessageUtil.getResponseData(req) as MKingdomOperation;
        if (res.ResKingdom != null) {
            K0Util.instance.updatePlayerData (res.ResKingdom);
        }

        K0Util.instance.checkMessageExtension(res);

        GameEvent openEvent = LuaUtil.createGameEvent("Game.PopUI");
        openEvent.Param.Add("uiName", "UICombatLose");
        openEvent.Param.Add("bundleName", "Battle");
        // This event is pushed from the application's gameObject rather than from the battle
        // controller's.
        EventManager.Instance.pushEvent(openEvent, FennoDexApplication.Instance.gameObject);

        UIManager.waiting.hide();
    }
}
