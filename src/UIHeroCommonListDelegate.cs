/*
 * Handles a tap on one hero entry in a shared hero list, choosing its action from the string
 * stored under heroList_click_type in the application's Variables dictionary. Depending on that
 * source and on the list's filter condition, it does one of three things. It raises a Game.PopUI
 * event that opens the hero info panel, or it writes the choice into shared state and closes the
 * list, or it posts an HTTP request to put the hero into a dungeon or a building. The two response
 * handlers store the server's updated data, refresh the home scene, close the list and hide the
 * waiting indicator.
 */
using System.Collections.Generic;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;


/// <summary>
/// 选择英雄界面点击事件
/// </summary>
public class UIHeroCommonListDelegate : UIDelegate
{
    /// <summary>
    /// Entry controller this delegate belongs to; it supplies the tapped hero and, through
    /// uiRootCtrl, the whole shown list, the filter condition and the panel that opened the list.
    /// </summary>
    public UIHeroCommonListItemController rootCtrl;

    /// <summary>
    /// Set only in the BuildingHeroList branch of onClick and read by handleBuildingHttpMessage, so
    /// that response must follow such a click on this same instance.
    /// </summary>
    private UIBuildingInfoItemController buildingItemCtrl;

    //点击
    override public void onClick(GameObject obj)
    {

        // The cast needs a string and the Equals calls below need it non-null; a value matching no
        // branch makes the tap do nothing.
        string source = (string)(FennoDexApplication.Instance.Variables["heroList_click_type"]);
        DHero heroData = rootCtrl.heroData;
        List<DHero> showList = rootCtrl.uiRootCtrl.showList;
        // The entry's GameObject name must be a decimal integer, for example "3" gives index 3;
        // any other name makes int.Parse throw before any branch runs.
        int index = int.Parse(rootCtrl.gameObject.name);

        if (source.Equals("MainBagHero"))
        {
            // Here the Game.PopUI event goes to the home root object, while the WorldHeroList
            // branch sends the same kind of event to the application object.
            GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
            GameEvent eventHero = LuaUtil.createGameEvent("Game.PopUI");
            LuaUtil.setGameEventParam(eventHero, "uiName", "UIHeroInfo_now");
            LuaUtil.setGameEventParam(eventHero, "bundleName", "Global");
            Dictionary<string, object> paramHero = new Dictionary<string, object>();
            // The info panel gets the whole shown list and this entry's index along with the hero,
            // so it can page through the list from this hero.
            paramHero.Add("heroData", heroData);
            paramHero.Add("reason", "backpack");
            paramHero.Add("showList", showList);
            paramHero.Add("index", index);
            LuaUtil.setGameEventParam(eventHero, "param", paramHero);
            EventManager.Instance.pushEvent(eventHero, homeRoot);

        }
        else if (source.Equals("DungeonHeroList"))
        {

            // Only under the hero filter does a tap commit the hero to the current dungeon; any
            // other filter just opens the info panel.
            if (rootCtrl.uiRootCtrl.heroBagCondition == UIHeroListController.HeroBagFiltCondition.HBFC_HERO)
            {
                string homelayer = FennoDexApplication.Instance.Variables["current_dungeon_id"] as string;
                List<string> heroIdList = new List<string>();
                // The request carries a one-element list holding only the tapped hero's id.
                heroIdList.Add(heroData.Id_I);

                // The request object is built before the checks below, but it is posted only if
                // both checks pass.
                HttpRequest request = HttpRequest.createInstance(typeof(MDungeonOperation));
                request.HandleMessage = handleDungeonHttpMessage;
                MDungeonOperation messageRequest = request.RequestData as MDungeonOperation;
                // A hero with a non-empty DungeonId is already in a dungeon and is refused with an
                // error dialog.
                if ((heroData.DungeonId != null && !heroData.DungeonId.Equals(string.Empty)))
                {
                    UIManager.Instance.popErrorDlg("error.client.dungeon.heroBusy"); //武将无空闲
                    return;
                }

                DCity city = HomeController.getCity(false);
                // At five or more entries in the city's FightDungeon collection no fill is sent;
                // for example four active fights still allow one more.
                if (city.FightDungeon.Count >= 5)
                {
                    UIManager.Instance.popErrorDlg("over dungeonFight ");
                    return;
                }

                messageRequest.OpType = MDungeonOperationConstants.FILL_DUNGEON;
                messageRequest.DungeonId = homelayer;
                messageRequest.HeroIdList = heroIdList;

                // The waiting indicator stays up until handleDungeonHttpMessage hides it.
                HttpTransport.Instance.post(request);
                UIManager.waiting.show();

            }
            else
            {
                GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
                GameEvent eventHero = LuaUtil.createGameEvent("Game.PopUI");
                LuaUtil.setGameEventParam(eventHero, "uiName", "UIHeroInfo_now");
                LuaUtil.setGameEventParam(eventHero, "bundleName", "Global");
                Dictionary<string, object> paramHero = new Dictionary<string, object>();
                paramHero.Add("heroData", heroData);
                paramHero.Add("reason", "backpack");
                paramHero.Add("showList", showList);
                paramHero.Add("index", index);
                LuaUtil.setGameEventParam(eventHero, "param", paramHero);
                EventManager.Instance.pushEvent(eventHero, homeRoot);
            }

        }
        else if (source.Equals("WorldHeroList"))
        {

            if (rootCtrl.uiRootCtrl.heroBagCondition == UIHeroListController.HeroBagFiltCondition.HBFC_HERO)
            {

                //完全掉血情况下不能上阵
                string worldOrFight = FennoDexApplication.Instance.Variables["current_scene"] as string;
                // A hero at 0 percent or less remaining HP is refused only while current_scene is
                // "world"; in any other scene the same hero can still be placed.
                if (heroData.RemainHpPercent <= 0 && worldOrFight.Equals("world"))
                {
                    UIManager.Instance.popErrorDlg("ui.confirm.name.the hero's hp is too low");
                    return;
                }

                Dictionary<string, string> team;
                // The team dictionary is created and stored in Variables on first use, so later
                // picks write into that same dictionary.
                if (FennoDexApplication.Instance.Variables.ContainsKey("team"))
                {
                    team = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
                }
                else
                {
                    team = new Dictionary<string, string>();
                    LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "team", team);
                }
                // The hero's id is stored under the current team index as text, for example index
                // 2 uses key "2".
                int currentTeamIdx = (int)FennoDexApplication.Instance.Variables["current_team_idx"];
                LuaUtil.setValueWithStringKeyToDictionary(team, currentTeamIdx.ToString(), heroData.Id_I);
                // No request is sent for this choice; the list closes at once.
                UIManager.Instance.popUI();

            }
            else
            {
                GameEvent eventHero = LuaUtil.createGameEvent("Game.PopUI");
                LuaUtil.setGameEventParam(eventHero, "uiName", "UIHeroInfo_now");
                LuaUtil.setGameEventParam(eventHero, "bundleName", "Global");
                Dictionary<string, object> paramHero = new Dictionary<string, object>();
                paramHero.Add("heroData", heroData);
                paramHero.Add("reason", "backpack");
                paramHero.Add("index", index);
                paramHero.Add("showList", showList);
                LuaUtil.setGameEventParam(eventHero, "param", paramHero);
                EventManager.Instance.pushEvent(eventHero, FennoDexApplication.Instance.gameObject);
            }
        }
        else if (source.Equals("BuildingHeroList"))
        { //事件<-点击英雄列表

            // Cached so the response handler can reach the building panel after the request
            // returns.
            buildingItemCtrl = rootCtrl.uiRootCtrl.buildingCtrl;
            DCity data = FennoDexApplication.Instance.Variables["DCity"] as DCity;
            HttpRequest request = HttpRequest.createInstance(typeof(MHeroOperation));
            request.HandleMessage = handleBuildingHttpMessage;
            MHeroOperation messageRequest = request.RequestData as MHeroOperation;

            messageRequest.OpType = MHeroOperationConstants.HEROTOBUILDING;
            messageRequest.CityId = data.Id_I;
            // Position and bed index come from the building panel that opened the list, which
            // tells the server which building and which bed position receive the hero.
            messageRequest.Pos = buildingItemCtrl.uiRoot.buildingData.Position;
            messageRequest.ResHero = heroData;
            messageRequest.BedPos = buildingItemCtrl.bedIndex;

            HttpTransport.Instance.post(request);
            UIManager.waiting.show();

        }
        else if (source.Equals("DevourHeroList"))
        {
            // The devour panel that opened the list takes the picked hero as the one it consumes.
            (rootCtrl.uiRootCtrl.transData as UIHeroChipItemInController).heroData2 = heroData;
            UIManager.Instance.popUI();
        }
        else if (source.Equals("RebirthHeroList"))
        {

            // Heroes up to level 5 are refused; for example a level 6 hero is stored as
            // reBirthHero and the list closes, while a level 5 hero gets the ui.rebirth.overlv5
            // error.
            if (heroData.Level > 5)
            {
                LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "reBirthHero", heroData);
                UIManager.Instance.popUI();
            }
            else
            {
                UIManager.Instance.popErrorDlg("ui.rebirth.overlv5");
            }

        }

    }



    /// <summary>
    /// 请求的回调方法
    /// </summary>
    /// <param name="req"></param>
    private void handleDungeonHttpMessage(IRequest req)
    {
        // Refreshes the hero and dungeon collections in player data from the response; the
        // DDungeon returned by updatePlayerData is the one used below.
        MDungeonOperation upDate = MessageUtil.getResponseData(req) as MDungeonOperation;
        K0Util.instance.updatePlayerDataList("HeroList", upDate.ResHeroList);

        DDungeon t = K0Util.instance.updatePlayerData("DungeonList", upDate.ResDungeon) as DDungeon;

        GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController homeCtrl = homeRoot.GetComponent<HomeController>();
        // The dungeon's Layer selects which underground entry in the home scene is refreshed.
        homeCtrl.underTable[t.Layer].setData(t);
        // The loop reads monsterTable keys 1 through Count, so entries must be numbered from 1;
        // each gets the updated dungeon data.
        for (int i = 0; i < homeCtrl.underTable[t.Layer].monsterTable.Count; i++)
        {
            homeCtrl.underTable[t.Layer].monsterTable[i + 1].dungeonData = t;
        }


        K0Util.instance.checkMessageExtension(upDate);
        // Closes the hero list, then removes the waiting indicator that onClick showed.
        UIManager.Instance.popUI();
        UIManager.waiting.hide();

    }


    //上阵武将  建筑
    private void handleBuildingHttpMessage(IRequest req)
    {
        BuildingController buildingCtrl = buildingItemCtrl.uiRoot.buildingCtrl;

        MHeroOperation upDate = MessageUtil.getResponseData(req) as MHeroOperation;
        DCity cdata = upDate.ResCity; //更新后的City
        DHero hdata = upDate.ResHero; //更新后的英雄
        DBuilding bdata = upDate.ResBuilding; //更新后的受影响建筑
        GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController homeCtrl = homeRoot.GetComponent<HomeController>();

        // Its Count when the loop runs sets how many buildingTable entries, starting at index 0,
        // get their mark cleared.
        List<DBuilding> buildList = FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;

        K0Util.instance.updatePlayerData("BuildingList", bdata); //更新建筑数据
        K0Util.instance.updatePlayerData("HeroList", hdata); //更新英雄数据
        // The placed hero is dropped from HeroBagList after its updated record is stored in
        // HeroList.
        K0Util.instance.removePlayerData("HeroBagList", hdata);
        K0Util.instance.updatePlayerData(cdata); //更新主城数据
        homeCtrl.setData(cdata);

        // Set before buildingInfo so the panel refresh runs with this flag on.
        buildingItemCtrl.isRendAvaotr = true;
        buildingItemCtrl.uiRoot.buildingInfo(bdata);
        // The building's Position picks which home-scene building view receives the new data.
        homeCtrl.buildingTable[bdata.Position].setData(bdata);
        for (int i = 0; i <= buildList.Count - 1; i++)
        {
            homeCtrl.buildingTable[i].mark = false;
        }

        K0Util.instance.checkMessageExtension(upDate);
        UIManager.waiting.hide();
        UIManager.Instance.popUI(1, false);

    }



}
