/*
 * Collects a dungeon reward box by sending FCOLLECT_REWARD with the friend's id and the ids of the
 * dungeon's heroes. execute gets the box controller from the event, refuses when the friend
 * profile's HarvestNum has reached 5, and otherwise posts the request. handleHttpMessage merges
 * each award list and gives the first award entry to the box. It then removes the dungeon's layer
 * from "haveBoxDungeonLayer" and refreshes the friend box icon. The waiting indicator shown in
 * execute is hidden at the end of the handler, after finish.
 */
using System.Collections.Generic;
using FennoDex.Event;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.UI;
using FennoDex.Util;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using LitJson;
using K0;
using UnityEngine;

// 打开副本箱子
public class CollectFriendRewardDungeonAction : NormalAction
{
    private DungeonBoxController boxCtrl;
    private DungeonController dungeonCtrl;

    public CollectFriendRewardDungeonAction() : base() { }

    public float timer { set; get; }

    public int num { set; get; }

    public Dictionary<int, List<string>> collectAward {set; get;}

    public List<string> collectAwardIdList{ set ; get;}

    /// <summary>
    /// Rebuilt on each execute from the dungeon's heroes and sent as HeroIdList.
    /// </summary>
    public List<string> heroIdList{set ;get;}
    public override void execute(IEvent e)
    {
        base.execute(e);
        boxCtrl = e.Param["ctrl"] as DungeonBoxController;
        dungeonCtrl = boxCtrl.rootCtrl;

        // The unboxing cast needs "isFriendHome" to hold a bool; a null or missing entry makes it
        // throw.
        bool friendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        DCity city = HomeController.getCity(friendHome);

        if (friendHome) {
            DPlayerProfile profile = HomeController.getPlayerProfile(friendHome);
            // Worked case: with HarvestNum 4 the request is sent; with 5 or more an error dialog
            // shows and execute returns without posting or showing the waiting indicator.
            if (profile.HarvestNum >= 5) {
                UIManager.Instance.popErrorDlg("ui.dungeon.harvest.overmaxnum");
                return;
            }

        }

        HttpRequest httpReq = HttpRequest.createInstance(typeof(MDungeonOperation));
        httpReq.HandleMessage = handleHttpMessage;

        MDungeonOperation req = httpReq.RequestData as MDungeonOperation;
        req.OpType = MDungeonOperationConstants.FCOLLECT_REWARD;
        // FriendId comes from the profile that getPlayerProfile returns for the same friendHome
        // flag used to pick the city.
        req.FriendId = HomeController.getPlayerProfile(friendHome).Id_I;

        heroIdList = new List<string>();

        foreach(DDungeonHero item in dungeonCtrl.data.Heros){
            heroIdList.Add(item.RefId);
        }
        req.HeroIdList = heroIdList;

        req.MonsterIdx = dungeonCtrl.data.MonsterIdx;
        req.DungeonId = dungeonCtrl.data.Id_I;
        req.CityId = city.Id_I;
        req.Friend = friendHome;

        HttpTransport.Instance.post(httpReq);
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        bool friendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        MDungeonOperation res = MessageUtil.getResponseData(req) as MDungeonOperation;
        List<DDungeon> dungeonListRes = res.ResDungeonList;
        if (res.Award.EquipChipList != null)
        {
            K0Util.instance.updatePlayerDataList("EquipChipList", res.Award.EquipChipList);
        }

        if (res.Award.EquipList != null) {
            K0Util.instance.updatePlayerDataList("EquipList", res.Award.EquipList);
        }

        if (res.Award.GemList != null) {
            K0Util.instance.updatePlayerDataList("GemList", res.Award.GemList);
        }

        if (res.Award.MedicaList != null) {
            K0Util.instance.updatePlayerDataList("MedicaList", res.Award.MedicaList);
        }

        if (res.Award.PropList != null) {
            K0Util.instance.updatePlayerDataList("PropList", res.Award.PropList);
        }

        if (res.Award.HeroChipList != null) {
            K0Util.instance.updatePlayerDataList("HeroChipList", res.Award.HeroChipList);
        }

        if (res.Award.BagHeroList != null) {
            K0Util.instance.updatePlayerDataList ("HeroBagList", res.Award.BagHeroList);
        }

        if (res.Award.BagProfile != null) {
            K0Util.instance.updatePlayerData (res.Award.BagProfile);
        }

        if (res.AwardList != null)
        {
            // Only the first award entry is used here, whereas CollectRewardDungeonAction pairs
            // entries with dungeons by index.
            boxCtrl.collectAwardIdList = res.AwardList[0];
        }


        List<DDungeon> friendDungeonList = FennoDexApplication.Instance.Variables ["F-DungeonList"] as List<DDungeon>;
       
        if (res.ResFriend != null) {
            K0Util.instance.updatePlayerData (res.ResFriend);
        }

        List<int> indexList = FennoDexApplication.Instance.Variables ["haveBoxDungeonLayer"] as List<int>;
        // List.Remove drops only the first matching layer and changes nothing if the layer is
        // absent; the updated list is then written back through LuaUtil.
        indexList.Remove (dungeonCtrl.data.Layer);

        LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables,"haveBoxDungeonLayer",indexList);


        // Stores back the same list reference that was read above.
        FennoDexApplication.Instance.Variables ["F-DungeonList"] = friendDungeonList;

        UIMainController.Instance.friendBoxIcon();

        K0Util.instance.checkMessageExtension(res);
   
        finish();
        UIManager.waiting.hide();
    }

}
