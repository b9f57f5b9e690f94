/*
 * Starts a fight against one monster in an underground dungeon. A click checks a lock and the
 * city's limit on simultaneous dungeon fights, then derives the monster and time type from the
 * clicked object's names. It greys out the other monsters on the info screen and posts a
 * START_FIGHT request. The reply updates city and dungeon data, the info screen and the home
 * dungeon controller for that layer, and emits the dungeon's heroes. It then pushes a
 * Game.DungeonBattle event carrying the icon's timer label and progress bar.
 */
using System;
using FennoDex.Delegate;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Network.Http.Request;
using com.message.thrift.global;
using com.model.thrift.game;
using FennoDex.Network.Http;
using System.Collections.Generic;
using com.message.thrift.city;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Event;
using com.model.thrift.@global;
using LitJson;

public class UIAttackDungeonDelegate : UIDelegate
{

    public GameObject uiRoot;
    /// <summary>
    /// Info screen controller cached in Start. In both methods a local named root shadows this
    /// field, so this.root is the info screen and root is the HomeController.
    /// </summary>
    private UIUndergroundInfoController root;
    /// <summary>
    /// Set once a request is sent; after that, clicks return at once.
    /// </summary>
    private bool lockd;
    private Transform iconTrans;

    public UIAttackDungeonDelegate()
    {

    }

    void Start()
    {
        root = uiRoot.GetComponent<UIUndergroundInfoController>();
    }

    public void onClick(GameObject obj)
    {
		if(lockd)
		{
			return;
		}
        DCity city = HomeController.getCity(false);
        DGlobalProfile gp = FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;
        // With as many fights running as the global profile allows, the click is refused; a limit
        // of 2 with 2 fights running fails.
        if(city.FightDungeon.Count >= gp.MeanwhileDungeonlimit)
        {
            UIManager.Instance.popErrorDlg("ui.dungeon.OverDungeonFight");
            return;
        }
        // The parent object's name is the monster's 1-based number: a parent named 3 gives
        // MonsterIdx 2 and selects icon 3.
        string name = obj.transform.parent.gameObject.name;
        UIManager.waiting.show();
        GameObject rootGameObject = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController root = rootGameObject.GetComponent<HomeController>();
        iconTrans = this.root.mIconRoot.FindChild(name);
        HttpRequest req = HttpRequest.createInstance(typeof(MDungeonOperation));
        req.HandleMessage = handleHttpMessage;
        MDungeonOperation requestData = req.RequestData as MDungeonOperation;
        requestData.OpType = MDungeonOperationConstants.START_FIGHT;
        requestData.MonsterIdx = int.Parse(name) - 1;
        requestData.DungeonId = this.root.data.Id_I;
        requestData.CityId = root.data.Id_I;
        // The time type comes from the button name, checked in order, so a name containing both 1
        // and 2 yields 0, and one containing neither yields 2.
        if (obj.name.Contains("1"))
        {
            requestData.TimeType = 0;
        }
        else if (obj.name.Contains("2"))
        {
            requestData.TimeType = 1;
        }
        else
        {
            requestData.TimeType = 2;
        }
        lockd = true;
        // monsterTable is keyed from 1 to Count; every monster except the clicked one is disabled
        // and its icon's overlay children switched.
        for (int i = 1; i <= this.root.monsterTable.Count; i++)
        {
            if (i != int.Parse(name))
            {
                this.root.monsterTable[i].isDisable();
                this.root.mIconRoot.FindChild(i.ToString()).FindChild("zhegai").FindChild("3").gameObject.SetActive(true);
                this.root.mIconRoot.FindChild(i.ToString()).FindChild("shunsha").gameObject.SetActive(false);
                this.root.mIconRoot.FindChild(i.ToString()).FindChild("gongji").gameObject.SetActive(false);
            }
        }
        HttpTransport.Instance.post(req);
    }

    private void handleHttpMessage(IRequest req)
    {
        MDungeonOperation responseData = MessageUtil.getResponseData(req) as MDungeonOperation;
        DDungeon tempDunge = responseData.ResDungeon;
        DCity tempCity = K0Util.instance.updatePlayerData(responseData.ResCity) as DCity;
        DDungeon data = K0Util.instance.updatePlayerData("DungeonList", tempDunge) as DDungeon;
        this.root.data = data;
        // The clicked icon saved in onClick gets its own overlay state here, and later the timer
        // and progress bar.
        iconTrans.FindChild("zhegai").FindChild("1").gameObject.SetActive(true);
        iconTrans.FindChild("shunsha").gameObject.SetActive(false);
        iconTrans.FindChild("gongji").gameObject.SetActive(false);
        this.root.stop.SetActive(true);
        List<DDungeonHero> heroIds = data.Heros;
        List<DHero> heroDatas = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
        GameObject rootGameObject = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController root = rootGameObject.GetComponent<HomeController>();
        UIMainController mainUI = root.mainUIObject.GetComponent<UIMainController>();
        // The home dungeon controller for this dungeon's layer is updated alongside the info
        // screen.
        DungeonController ctrl = root.underTable[data.Layer];
        K0Util.instance.updatePlayerData("DungeonList", data);
        for (int i = 0; i < ctrl.monsterTable.Count; i++)
        {
            ctrl.monsterTable[i + 1].dungeonData = data;
            // Monsters whose name differs from MonsterIdx plus one are greyed; MonsterIdx 2 leaves
            // only monster 3 in colour.
            if (!ctrl.monsterTable[i + 1].name.Equals((data.MonsterIdx+1).ToString()))
            {
                ctrl.monsterTable[i + 1].avatorCtrl.setAvatorColor(ctrl.monsterTable[i + 1].avator, Color.gray);
            }
        }
        ctrl.data = data;
        JsonData jd = FennoDexApplication.Instance.Config["string"] as JsonData;
        this.root.dungeonname.text = JsonUtil.getString(jd, "ui.dungeon.name." + data.RefId) + JsonUtil.getString(jd, "ui.dungeon.fightState.1");
        for (int i = 0; i <= heroIds.Count - 1; i++)
        {
            DDungeonHero dHeroId = heroIds[i];
            // Each hero in the dungeon is looked up in HeroList by Id_I before it is emitted.
            DHero curtHero = LuaUtil.getValueWithIdFromList(heroDatas, "Id_I", dHeroId.Id_I) as DHero;
            ctrl.emitHero(curtHero);
        }
        mainUI.SetGoldAndDiamondAndFriend();
        // The player profile is written back only when present, but updateCoinLabel below receives
        // it either way.
        if (responseData.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(responseData.ResPlayerProfile);
            mainUI.updateRes();
        }
        DungeonBattleStateAction action = this.root.action.GetComponent<DungeonBattleStateAction>();
        iconTrans.FindChild("shijiandi").gameObject.SetActive(true);
        iconTrans.FindChild("Progress Bar").gameObject.SetActive(true);
        UILabel shijian = iconTrans.FindChild("shijiandi").FindChild("shijian").gameObject.GetComponent<UILabel>();
        UISlider progressBar = iconTrans.FindChild("Progress Bar").gameObject.GetComponent<UISlider>();
        K0Util.instance.checkMessageExtension(responseData);
		// The timer label, progress bar and icon go into the Game.DungeonBattle event, which is
		// pushed to the info screen's object.
		GameEvent gameEvent5 = LuaUtil.createGameEvent ("Game.DungeonBattle");
		gameEvent5.Param.Add ("action", action);
		gameEvent5.Param.Add ("shijian", shijian);
		gameEvent5.Param.Add ("xuetiao", progressBar);
		gameEvent5.Param.Add ("iconTrans", iconTrans);
		FennoDex.Event.EventManager.Instance.pushEvent(gameEvent5, this.root.gameObject);
        ctrl.updateContent();
        UIMainController mainCtrl = root.mainUIObject.GetComponent<UIMainController>();
        DCity dCity = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        mainCtrl.updateCoinLabel(responseData.ResPlayerProfile);
        AudioManager.instance.playUiSound("dm_attack", ctrl.gameObject, false);
        // All UI is popped and the waiting indicator shown in onClick is hidden last.
        UIManager.Instance.popAllUI();
        UIManager.waiting.hide();
    }
}
