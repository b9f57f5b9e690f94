/*
 * After a chapter battle, may ask the server to open a new dungeon. execute finds the highest
 * chapter number among the world levels, caching it in the maxChapter variable. When an underMark
 * dungeon controller exists whose layer is below that number, it posts an OPEN_NEW_DUMGEON request
 * at a position equal to the city's current dungeon count. handleHttpMessage stores any returned
 * dungeon, city and profile and hides the waiting indicator.
 */
using System;
using System.Collections.Generic;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;

public class FinishChaperAction : FrameAction
{
    // 战斗控制器
    private BattleController battleCtrl;
    // 是否胜利
    private bool isSuccessed;
    private int maxChapter;
    public FinishChaperAction () 
    {
	}

	public override void execute(IEvent e) {
        base.execute(e);
        isSuccessed = (bool)e.Param["isSuccessed"];
        if (!FennoDexApplication.Instance.Variables.ContainsKey("maxChapter"))
        {
            List<DLevel> levelList = FennoDexApplication.Instance.Variables["WorldLevelList"] as List<DLevel>;

            //找到最大的章节号
            foreach (DLevel level in levelList)
            {
                // RefId is split on '-' and its second part is parsed as the chapter, so "1-12"
                // gives 12; a RefId without '-' or with a non-numeric second part makes this
                // throw.
                string[] levelStr = level.RefId.Split('-');
                int levelNum = Int32.Parse(levelStr[1]);
                if (levelNum >= maxChapter)
                    maxChapter = levelNum;
            }
            // The computed maximum is cached in the shared variables, so later runs read it
            // instead of scanning the level list again.
            FennoDexApplication.Instance.Variables.Add("maxChapter", maxChapter);
        }
        else
        {
            maxChapter = (int)FennoDexApplication.Instance.Variables["maxChapter"];
        }

        if (FennoDexApplication.Instance.Variables.ContainsKey("underMark"))
        {
            DungeonController dungeonCtrl = FennoDexApplication.Instance.Variables["underMark"] as DungeonController;
            if (dungeonCtrl.layer < maxChapter)
            {
                HttpRequest req = HttpRequest.createInstance(typeof(MDungeonOperation));
                req.HandleMessage = new RequestCallback(handleHttpMessage);
                MDungeonOperation reqData = req.RequestData as MDungeonOperation;
                reqData.OpType = MDungeonOperationConstants.OPEN_NEW_DUMGEON;
                reqData.CityId = HomeController.getCity().Id_I;
                // Pos is the count before the new dungeon exists, so with three dungeons the new
                // one requests position 3.
                reqData.Pos = HomeController.getCity().DungeonList.Count;
                HttpTransport.Instance.post(req);

                UIManager.waiting.show();
            }
        }
	}

    private void handleHttpMessage(IRequest req)
    {
        MDungeonOperation resData = MessageUtil.getResponseData(req) as MDungeonOperation;
        if (resData.ResDungeon != null)
        {
            K0Util.instance.updatePlayerData("DungeonList", resData.ResDungeon);
        }

        if (resData.ResCity != null)
        {
            K0Util.instance.updatePlayerData(resData.ResCity);
        }

        if (resData.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(resData.ResPlayerProfile);
        }
        K0Util.instance.checkMessageExtension(resData);
        UIManager.waiting.hide();
    }
}
