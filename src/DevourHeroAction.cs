/*
 * Confirms devouring one hero with another and applies the server's result. Start reads the home
 * root, HomeController and UIMainController from the shared variables; execute takes heroData1 and
 * heroData2 from the event's param dictionary and shows the confirm text. onConfirm posts an
 * MDevourHeroOperation with both hero ids and the city id, and when heroData2 is housed in a
 * building it also stores that building's position and the 1-based bed of heroData2.
 * handleHttpMessage merges profile, bag, building, city and hero list updates and pops
 * UIHeroChipItemIn-2 with heroData1 and the returned hero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.battle;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.UI;

public class DevourHeroAction:ConfirmAction
{

    private HomeController  homeCtrl;
    private UIMainController mainCtrl;
    /// <summary>
    /// pos and heroBedId stay 0 unless heroData2 has a HomeId; handleHttpMessage uses them to index
    /// buildingTable and call removeStraggler.
    /// </summary>
    private int pos = 0;
    private DBuilding buildingData;
    private int heroBedId = 0;

    private GameObject homeRoot;


    public DHero heroData1 { get; set; }

    public DHero heroData2 { get; set; }

    /// <summary>
    /// Fills homeRoot, homeCtrl and mainCtrl, which onConfirm and handleHttpMessage read.
    /// </summary>
    void Start(){
        homeRoot= FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        homeCtrl = homeRoot.GetComponent<HomeController>();
        mainCtrl = homeCtrl.mainUIObject .GetComponent<UIMainController>();
    }

    public override void execute(FennoDex.Event.IEvent e)
    {
        base.execute(e);
        object selectedHero1;
        object selectedHero2;
        object param;
        e.Param.TryGetValue("param",out param);
        // execute needs param to be a Dictionary<string, object>; the heroes are read with as, so
        // a wrong type leaves them null.
        var uiParam = param as System.Collections.Generic.Dictionary<string, object>;

        uiParam.TryGetValue("heroData1",out selectedHero1);
        uiParam.TryGetValue("heroData2",out selectedHero2);
        heroData1 = selectedHero1 as DHero;
        heroData2 = selectedHero2 as DHero;

        JsonData str = FennoDexApplication.Instance.Config["string"] as JsonData;
        this.show(JsonUtil.getString(str, "ui.devour.hero"));

    }

    // 确认点击
    protected override void onConfirm()
    {
        HttpRequest req = HttpRequest.createInstance(typeof(MDevourHeroOperation));
        req.HandleMessage = new RequestCallback(handleHttpMessage);
        MDevourHeroOperation msg = req.RequestData as MDevourHeroOperation;
        msg.OpType = MDevourHeroOperationConstants.DEVOUR_HERO_REGIST;

        var buildList = FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;
        // A non-empty HomeId means heroData2 is housed in a building; only then are buildingData,
        // pos and heroBedId set.
        if(!heroData2.HomeId.Equals(string.Empty)){
            buildingData = LuaUtil.getValueWithIdFromList(buildList, "Id_I", heroData2. HomeId) as DBuilding;

            var holdings= buildingData.StayHero;

            string id;
            // Takes the first OpenList slot whose StayHero entry is heroData2's id; heroBedId is
            // index plus one, so a match at index 2 gives bed 3, and no match keeps the previous
            // value.
            for (int i = 0; i < buildingData.OpenList.Count; i++)
            {
                var key = buildingData.OpenList[i];
                if(holdings.TryGetValue(key, out id)&&holdings[key]==heroData2.Id_I){
                    heroBedId = i+1;
                    break;
                }

            }

            pos = buildingData.Position;

            msg.Pos = pos;
        }



        msg.HeroId_1 = heroData1.Id_I;
        msg.HeroId_2 = heroData2.Id_I;
        msg.CityId=homeCtrl.data.Id_I;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
        this.hide(false);
        finish();
    }


    // 取消点击
    protected override void onCancel()
    {
        this.hide(false);
        finish();
    }

    private void handleHttpMessage(IRequest req)
    { 
        var msg = MessageUtil.getResponseData(req) as MDevourHeroOperation;

        DCity cityData = msg.ResCity;
        DBag bagData = msg.BagProfile;

        DBuilding resBuildingData = msg.ResBuilding;
        List<DHero> resHeroList = msg.ResHeroList;
        // The main UI's resource display is refreshed right after the profile merge.
        if(msg.ResPlayerProfile!=null){
            K0Util.instance.updatePlayerData(msg.ResPlayerProfile);
            mainCtrl.updateRes();
        } 

       
        DHero resHeroData1 = msg.ResHero;

        if (bagData != null)
        {
            K0Util.instance.updatePlayerData(bagData); 
        }

        // All building steps, including removing heroData2 from HeroList and merging the city, run
        // only when ResBuilding is returned.
        if (resBuildingData != null)
        {
            K0Util.instance.updatePlayerData("BuildingList",resBuildingData);

            HomeController  homeCtrl = homeRoot.GetComponent<HomeController>();
   
            
            var newCityData = K0Util.instance.updatePlayerData(cityData) as DCity;

            BuildingController buildCtrl= homeCtrl.buildingTable[pos];
            // The bed found in onConfirm is cleared before the returned building data is applied.
            buildCtrl.removeStraggler(heroBedId);
            buildCtrl.setData(resBuildingData);

            homeCtrl.setData(newCityData);
            
            K0Util.instance.removePlayerData("HeroList", heroData2);
        }

        if (cityData != null)
        {
            // Here cityData only triggers a refresh of the gold, diamond and friend display.
            mainCtrl.SetGoldAndDiamondAndFriend();
        }

        if (resHeroList != null)
        {
            K0Util.instance.updatePlayerDataList("HeroList", resHeroList);
        }

        var newParam = new System.Collections.Generic.Dictionary<string, object>();

        GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
        e.Param.Add("uiName", "UIHeroChipItemIn-2");
        e.Param.Add("bundleName", "Global");
        e.Param.Add("param", newParam);

        // newParam is already attached to the event, so entries written now still reach the UI.
        LuaUtil.setValueWithStringKeyToDictionary(newParam, "heroData1", heroData1);
        LuaUtil.setValueWithStringKeyToDictionary(newParam, "resHeroData1", resHeroData1);

        EventManager.Instance.pushEvent(e, homeRoot);

        K0Util.instance.checkMessageExtension(msg);

        UIManager.waiting.hide();
    }
}
