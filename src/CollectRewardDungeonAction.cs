/*
 * Opens a dungeon box with a COLLECT_REWARD request and applies the reply to player data and to
 * this dungeon's controller. In a friend's home, execute refuses when HarvestState is 1 or
 * HarvestNum is 5 or more, checked in that order. handleHttpMessage merges the award lists,
 * profile, city and heroes, and updates the coin label. It re-merges each returned dungeon into
 * "DungeonList" and passes the matching dungeon, with its award entry, to the controller. Last it
 * turns on the box effect.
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
public class CollectRewardDungeonAction : NormalAction
{
    private DungeonBoxController boxCtrl;
    private DungeonController dungeonCtrl;

    public CollectRewardDungeonAction() : base() { }

    public float timer { set; get; }

    public int num { set; get; }

    public Dictionary<int, List<string>> collectAward {set; get;}

    public List<string> collectAwardIdList{ set ; get;}

    public List<string> heroIdList{set ;get;}
    public override void execute(IEvent e)
    {
        base.execute(e);
        boxCtrl = e.Param["ctrl"] as DungeonBoxController;
        dungeonCtrl = boxCtrl.rootCtrl;
        // The cast needs a bool under "isFriendHome"; the flag also selects which city's id is
        // sent.
        bool friendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        DCity city = HomeController.getCity(friendHome);
      
        if (friendHome) {
            DPlayerProfile profile = HomeController.getPlayerProfile(friendHome);
            // Worked case: HarvestState 1 shows "ui.dungeon.harvest.done" even when HarvestNum is
            // below 5, while state 0 with HarvestNum 5 shows the over-max dialog.
            if (profile.HarvestState == 1) {
                UIManager.Instance.popErrorDlg("ui.dungeon.harvest.done");
                return;
            }

            if (profile.HarvestNum >= 5) {
                UIManager.Instance.popErrorDlg("ui.dungeon.harvest.overmaxnum");
                return;
            }

        }

        HttpRequest httpReq = HttpRequest.createInstance(typeof(MDungeonOperation));
        httpReq.HandleMessage = handleHttpMessage;

        MDungeonOperation req = httpReq.RequestData as MDungeonOperation;
        // Unlike the friend variant, this request sets no FriendId and no hero ids.
        req.OpType = MDungeonOperationConstants.COLLECT_REWARD;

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

        // The reply's own profile takes priority; the award's profile is applied only when the
        // reply's profile is null.
        if (res.ResPlayerProfile != null) {
            K0Util.instance.updatePlayerData(res.ResPlayerProfile);
        } else if(res.Award.PlayerProfile != null){
            K0Util.instance.updatePlayerData(res.Award.PlayerProfile);
        }

        if (res.ResPlayerProfile != null) {
            K0Util.instance.updatePlayerData (res.ResPlayerProfile);
        }
        if (res.ResCity != null) {
            K0Util.instance.updatePlayerData(res.ResCity);    
        }

        if (res.ResHeroList != null) {
            K0Util.instance.updatePlayerDataList ("HeroList", res.ResHeroList); 
        } 


        UIMainController.Instance.updateCoinLabel (res.ResPlayerProfile);

        // Each returned dungeon is merged into "DungeonList"; only this controller's dungeon, as
        // merged, is given to it.
        for (int i = 0; i <= dungeonListRes.Count - 1; i++) {
            DDungeon dungeonData = dungeonListRes [i];
            dungeonData =(DDungeon)K0Util.instance.updatePlayerData ("DungeonList", dungeonData);
            if (dungeonData.Id_I != dungeonCtrl.data.Id_I) {
                continue;
            }

            // AwardList is indexed in step with dungeonListRes, so award entry i belongs to
            // dungeon i; for example, a dungeon at index 2 gets AwardList[2].
            if (res.AwardList != null) {
                boxCtrl.collectAwardIdList = res.AwardList [i];
            }

            // setData receives the merged object returned by updatePlayerData, not the raw entry
            // from the response.
            dungeonCtrl.setData (dungeonData);

            for(int j = 0; j < dungeonCtrl.monsterTable.Count;j++){
                dungeonCtrl.monsterTable[j+1].dungeonData = dungeonData;
            }
        }

        // The box effect is enabled whether or not any returned dungeon matched this controller.
        boxCtrl.effect.gameObject.SetActive (true);

        K0Util.instance.checkMessageExtension(res);

        finish();
       
        UIManager.waiting.hide();
    }

}
