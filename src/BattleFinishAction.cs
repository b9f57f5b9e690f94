/*
 * Closes out a finished battle. execute reads the isSuccessed flag from the event, and
 * handleInvoke then branches: a loss records a failure statistic for world battles and pops the
 * lose screen, while a win stores the team heroes, player experience and level, settles any friend
 * assist with a social request, and dispatches on the battle type. Sky and kingdom wins post a
 * finish request whose handler merges the returned data into player state and pops the success
 * screen with the stored pre-battle values, while arena wins pop the success screen directly. The
 * pre-battle fields are written in handleInvoke and read later by those response handlers.
 */
using UnityEngine;
using System.Collections;
using FennoDex.Event;
using FennoDex.Action;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using K0.Native;
using com.message.thrift.city;
using com.model.thrift.game;

public class BattleFinishAction :TimingAction {

    /// <summary>
    /// Taken from the BattleRoot object's BattleController in handleInvoke; its battleType picks
    /// the finish path, and its start and end times go into the sky request.
    /// </summary>
    private BattleController battleCtrl;
    private bool isSuccessed;
    private string uiName;
    private string bundleName;
    private System.Collections.Generic.List<string> teamList = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Maps each team slot key to its hero object; the sky and kingdom handlers pass it to the
    /// success screen as PreTeamList.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, DHero> preTeamList = new System.Collections.Generic.Dictionary<string, DHero>();
    /// <summary>
    /// Read from DPlayerProfile in handleInvoke, together with prePlayerLevel, before any finish
    /// request is posted, and handed to the success screen as PrePlayerExp and PrePlayerLevel.
    /// </summary>
    private double prePlayerExp;
    private int prePlayerLevel;

    public BattleFinishAction()
    {
    }

     
    public override void execute(IEvent e)
    {
        base.execute(e);
        // The direct cast throws if the event lacks isSuccessed or holds a non-bool value; uiName
        // is fixed to the success screen here, and the loss path names its own lose screen.
        isSuccessed = (bool)e.Param["isSuccessed"];
        uiName = "UICombatSuccess";
        bundleName = "Battle";
    }

    protected override void handleInvoke()
    {
        GameObject battleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
        battleCtrl = battleRoot.GetComponent<BattleController>();
        if (!isSuccessed) {
            // Only world battles report a failure statistic; the as cast relies on a BT_PVE_WORLD
            // battle using a BattlePVEWorldController, since a null worldCtrl would throw when
            // levelSpec is read.
            if (battleCtrl.battleType == BattleType.BT_PVE_WORLD) {
                BattlePVEWorldController worldCtrl = battleCtrl as BattlePVEWorldController;
				GameDataStatistics.onFailed(worldCtrl.levelSpec.Id,"combat_lose");
            }

            GameEvent fightFai = LuaUtil.createGameEvent("Game.PopUI");
            fightFai.Param.Add("uiName", "UICombatLose");
            fightFai.Param.Add("bundleName", bundleName);
            EventManager.Instance.pushEvent(fightFai, FennoDex.Application.FennoDexApplication.Instance.gameObject);
            base.handleInvoke();
            return;
        }
        System.Collections.IList heroList = FennoDexApplication.Instance.Variables["HeroList"] as System.Collections.IList;
        if (FennoDexApplication.Instance.Variables.ContainsKey("team"))
        {
            // team maps a slot key to a hero id; each id is resolved against HeroList by its Id_I
            // field.
            System.Collections.Generic.Dictionary<string, string> team = FennoDexApplication.Instance.Variables["team"] as System.Collections.Generic.Dictionary<string, string>;
            System.Collections.Generic.List<DHero> battleHeroList = new System.Collections.Generic.List<DHero>();
            foreach (string index in team.Keys)
            {
                string heroid = team[index];
                teamList.Add(heroid);
                // The lookup result is cast with as, so anything that is not a DHero becomes null
                // and is still stored in both preTeamList and battleHeroList.
                DHero hero = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroid) as DHero;
                LuaUtil.setValueWithStringKeyToDictionary(preTeamList, index, hero);
                battleHeroList.Add(hero);
            }
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "BattleHeroList", battleHeroList);
        }
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // A friend assist is settled only when team_friend exists; the request goes out only if it
        // holds a friend entry, but team_friend is removed in both cases so the entry does not
        // stay in Variables after this win.
        if (FennoDexApplication.Instance.Variables.ContainsKey("team_friend"))
        {
            System.Collections.Generic.Dictionary<string, DHero> team_friend = FennoDexApplication.Instance.Variables["team_friend"] as System.Collections.Generic.Dictionary<string, DHero>;
            DHero friendHero;
            if (team_friend.TryGetValue("friend", out friendHero))
            {
                HttpRequest req = HttpRequest.createInstance(typeof(MSocialOperation));
                req.HandleMessage= handleMessage;
                MSocialOperation request = req.RequestData as MSocialOperation;
                request.OpType = MSocialOperationConstants.ASSIST_CHANGE_STATE;
                request.PlayerId = playerProfile.Id_I;
                request.FriendPlayerId = friendHero.OwnerId_K;
                HttpTransport.Instance.post(req);
                // The waiting indicator shown here is hidden again in handleMessage when the
                // social response is handled.
                UIManager.waiting.show();
            }
            FennoDexApplication.Instance.Variables.Remove("team_friend");
        }

        prePlayerExp = playerProfile.CurExp;
        prePlayerLevel = playerProfile.Level;

        // Battle types without a case fall through to base.handleInvoke with no request and no
        // screen.
        switch (battleCtrl.battleType)
        {
            case BattleType.BT_PVE_WORLD:
                battleWorldFinish();
                break;
            case BattleType.BT_PVE_SKY:
                battleSkyFinish();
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

        base.handleInvoke();
    }

    private void handleMessage(IRequest req)
    {
        // Merges the returned friend into FriendList when present, passes the response to
        // checkMessageExtension, and hides the waiting indicator that handleInvoke showed.
        MSocialOperation response=FennoDex.Util.MessageUtil.getResponseData(req) as MSocialOperation;
        DFriend profile = response.Friend;
        K0Util.instance.checkMessageExtension(response);
        if (profile != null)
        {
            K0Util.instance.updatePlayerData("FriendList", profile);
        }
        UIManager.waiting.hide();
    }

    private void battleWorldFinish() { 

    }

    private void battleSkyFinish()
    {
        BattlePVESkyController skyCtrl = battleCtrl as BattlePVESkyController;
        DCity currentCity = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        HttpRequest req = HttpRequest.createInstance(typeof(MSkyland));
        req.HandleMessage = handleSkyMessage;
        MSkyland request = req.RequestData as MSkyland;
        request.OpType = MSkylandConstants.FINISH_BATTLE;
        request.StartTime = battleCtrl.battleStartTime;
        request.EndTime = battleCtrl.battleEndTime;
        request.SkylandId = skyCtrl.levelData.Id_I;
        // The difficulty is unboxed with a direct cast, so skyLevel_difficulty must be stored as
        // an int.
        request.Difficulty = (int)FennoDexApplication.Instance.Variables["skyLevel_difficulty"];

        request.CityId = currentCity.Id_I;
        HttpTransport.Instance.post(req);
    }

    private void battleKingFinish()
    {
        HttpRequest req = HttpRequest.createInstance(typeof(MKingdomOperation));
        req.HandleMessage = handleKingMessage;
        MKingdomOperation request = req.RequestData as MKingdomOperation;
        request.OpType = MKingdomOperationConstants.CHALLENGE_SUCCESS;
        // The enemy kingdom is read from the EnemyKingdom variable, and the whole object is sent
        // back as ResKingdom.
        DKingdom enemyKingdom = FennoDexApplication.Instance.Variables["EnemyKingdom"] as DKingdom;
        request.ResKingdom = enemyKingdom;
        HttpTransport.Instance.post(req);
    }

    private void battlePVPFinish()
    {
        // Arena wins send no request here: the success screen opens immediately with an empty
        // param, so no PreTeamList or pre-battle experience reaches it.
        System.Collections.Generic.Dictionary<string, object> param = new System.Collections.Generic.Dictionary<string, object>();
        GameEvent enterRootPanelE = LuaUtil.createGameEvent("Game.PopUI");
        enterRootPanelE.Param.Add("uiName", uiName);
        enterRootPanelE.Param.Add("bundleName", bundleName);
        enterRootPanelE.Param.Add("param", param);
        EventManager.Instance.pushEvent(enterRootPanelE, FennoDex.Application.FennoDexApplication.Instance.gameObject);
    }

    private void handleWorldMessage(IRequest req)
    {

    }

    private void handleSkyMessage(IRequest req)
    {
        GameObject battleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
        battleRoot.GetComponent<AudioSource>().Stop();
        MSkyland response = FennoDex.Util.MessageUtil.getResponseData(req) as MSkyland;
        System.Collections.Generic.Dictionary<string, object> param = new System.Collections.Generic.Dictionary<string, object>();
        param.Add("itemIdList", response.Award.AwardIdList);
        // Every award part is merged into player data: the bag and player profiles directly, each
        // award list into the player list of the same kind, and the sky level record only when the
        // server returned one.
        K0Util.instance.updatePlayerData(response.Award.BagProfile);
        K0Util.instance.updatePlayerData(response.ResPlayerProfile);
        K0Util.instance.updatePlayerDataList("HeroBagList", response.Award.BagHeroList);
        K0Util.instance.updatePlayerDataList("HeroChipList", response.Award.HeroChipList);
        K0Util.instance.updatePlayerDataList("EquipList", response.Award.EquipList);
        K0Util.instance.updatePlayerDataList("EquipChipList", response.Award.EquipChipList);
        K0Util.instance.updatePlayerDataList("GemList", response.Award.GemList);
        K0Util.instance.updatePlayerDataList("MedicaList", response.Award.MedicaList);
        K0Util.instance.updatePlayerDataList("PropList", response.Award.PropList);
        if(response.ResSkyLevel!=null){
            K0Util.instance.updatePlayerData("SkyLevelList", response.ResSkyLevel);
        }
        K0Util.instance.checkMessageExtension(response);

        GameEvent windowE = LuaUtil.createGameEvent("Game.PopUI");
        windowE.Param.Add("uiName", uiName);
        windowE.Param.Add("bundleName", bundleName);
        // The pre-battle values are added to the same param that already holds the award item ids,
        // and the event is pushed on BattleRoot rather than on the application object.
        param.Add("PreTeamList", preTeamList);
        param.Add("PrePlayerExp", prePlayerExp);
        param.Add("PrePlayerLevel", prePlayerLevel);
        windowE.Param.Add("param", param);
        EventManager.Instance.pushEvent(windowE, battleRoot);
    }

    private void handleKingMessage(IRequest req)
    {
        GameObject battleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
        battleRoot.GetComponent<AudioSource>().Stop();
        MKingdomOperation response = FennoDex.Util.MessageUtil.getResponseData(req) as MKingdomOperation;
        // Kingdom data is merged only for the parts the server filled in; unlike the sky handler,
        // this one runs checkMessageExtension after the success screen event is pushed.
        if (response.ResKingdom != null)
        {
            K0Util.instance.updatePlayerData(response.ResKingdom);
        }
        if (response.ResKingdomList != null)
        {
            K0Util.instance.updatePlayerDataList("KingdomList", response.ResKingdomList);
        }

        System.Collections.Generic.Dictionary<string, object> param = new System.Collections.Generic.Dictionary<string, object>();

        GameEvent windowE = LuaUtil.createGameEvent("Game.PopUI");
        windowE.Param.Add("uiName", uiName);
        windowE.Param.Add("bundleName", bundleName);
        param.Add("PreTeamList", preTeamList);
        param.Add("PrePlayerExp", prePlayerExp);
        param.Add("PrePlayerLevel", prePlayerLevel);
        windowE.Param.Add("param", param);
        EventManager.Instance.pushEvent(windowE, battleRoot);

        K0Util.instance.checkMessageExtension(response);
    }

    private void handlePVPMessage(IRequest req)
    {

    }
}
