/*
 * Asks the server to switch a dungeon from fighting to normal and applies the reply. execute takes
 * the DungeonController from the event's ctrl parameter, posts an MDungeonOperation of type
 * FIGHT_TO_NORMAL with the dungeon's monster index, dungeon id and current city id, and shows the
 * waiting indicator. handleHttpMessage updates cached player data, refreshes the coin label,
 * rebinds the dungeon's monsters to the updated data, finishes the action and hides the indicator.
 */
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;

using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Resource;
using com.model.thrift.game;
using com.message.thrift.city;
using LitJson;


public class DungeonFightToNormalAction : NormalAction
{
    public float timer {get; set;}
    public int num { get; set;}
    public Dictionary<int, List<string>> collectAward { get; set; }
    public List<string> collectAwardIdList { get; set; }
    private object c;
    private DungeonController dungeonCtrl;

    public DungeonFightToNormalAction()
    {
    }

    public override void execute(IEvent e)
    {
        base.execute(e);
        c = e.Param["ctrl"];
        dungeonCtrl = (DungeonController)c;
        DCity city = HomeController.getCity();
        HttpRequest req = HttpRequest.createInstance(typeof(MDungeonOperation));
        req.HandleMessage = new RequestCallback(handleHttpMessage);
        MDungeonOperation reqData = req.RequestData as MDungeonOperation;
        reqData.OpType = MDungeonOperationConstants.FIGHT_TO_NORMAL;
        reqData.MonsterIdx = dungeonCtrl.data.MonsterIdx;
        reqData.DungeonId = dungeonCtrl.data.Id_I;
        reqData.CityId = city.Id_I;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        MDungeonOperation resData = MessageUtil.getResponseData(req) as MDungeonOperation;
        List<DDungeon> newDunList = resData.ResDungeonList;
        // Profile, hero list and city are each written to the player data only when the reply
        // carries them.
        if (resData.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(resData.ResPlayerProfile);
        }
        if (resData.ResHeroList != null)
        {
            K0Util.instance.updatePlayerDataList("HeroList", resData.ResHeroList);
        }
        if (resData.ResCity != null)
        {
            K0Util.instance.updatePlayerData(resData.ResCity);
        }
        UIMainController.Instance.updateCoinLabel(resData.ResPlayerProfile);
        // Every returned dungeon is stored in DungeonList, and the stored object returned by the
        // update is the one used afterwards; only the dungeon whose id matches this controller's
        // dungeon goes on to change the controller.
        for (int i = 0; i <= newDunList.Count - 1; i++)
        {
            DDungeon result = newDunList[i];
            result = (DDungeon)K0Util.instance.updatePlayerData("DungeonList", result);
            if (newDunList[i].Id_I != dungeonCtrl.data.Id_I)
            {
                continue;
            }
            // Heroes are cleared for this controller's dungeon, and every monster then gets that
            // dungeon's updated data.
            dungeonCtrl.clearHero();
            for (int j = 0; j < dungeonCtrl.monsterTable.Count; j++)
            {
                // monsterTable is read with keys j+1, so for a count of 3 the keys 1, 2 and 3 are
                // read.
                dungeonCtrl.monsterTable[j+1].dungeonData = result;
                dungeonCtrl.monsterTable[j+1].SetTopBubble();
            }
        }
        finish();
        K0Util.instance.checkMessageExtension(resData);
        UIManager.waiting.hide();
    }
}
