/*
 * Sends the chosen arena lineup to the server and applies the reply. The click builds the hero
 * list and refuses to post with fewer than five heroes; otherwise it posts a save request. The
 * handler stores the returned arena as "selfArena" and shows its fighting capacity. It then
 * redraws the role on the PVP scene and closes one UI layer.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Network.Http.Request;
using UnityEngine;
using System.Collections.Generic;
using com.model.thrift.game;
using com.message.thrift.city;
/// <summary>
/// Saves the arena lineup. Heroes are found by matching the ids in "ArenaTeam" against "HeroList".
/// </summary>
public class SaveBattleArrayDelegate : UIDelegate {


    public  void onClick(GameObject obj)
    {
        HttpRequest req = HttpRequest.createInstance(typeof(MArenaOperation));
        req.HandleMessage = handleHttpMessage;
        MArenaOperation objRna = req.RequestData as MArenaOperation;
        objRna.OpType = MArenaOperationConstants.SAVE_BATTLEARRAY;

        //必须发的数据   阵容主角与英雄
        List<DHero> list = new List<DHero>();
        
        // Without "ArenaTeam" the list stays empty and the error dialog below is shown.
        if (FennoDexApplication.Instance.Variables.ContainsKey("ArenaTeam"))
        {
            Dictionary<string, string> data = FennoDexApplication.Instance.Variables["ArenaTeam"] as Dictionary<string, string>;
            var e = data.GetEnumerator();
            List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
            while (e.MoveNext())
            {
                // Ids with no matching hero are skipped, and a repeated id adds the same hero
                // twice, counting toward the five.
                DHero heroData = LuaUtil.getValueWithIdFromList(heroList,"Id_I",e.Current.Value.ToString()) as DHero;
                if (heroData != null)
                {
                    list.Add(heroData);
                }
            }
        }
        // The check runs before posting, so on failure no request is sent and the waiting
        // indicator is never shown.
        if (list.Count < 5)
        {
            UIManager.Instance.popErrorDlg("ui.Pvp.lessThan5Hero");
            return;
        }

        objRna.HeroList = list;

        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    private  void handleHttpMessage(IRequest req)
    {
        MArenaOperation objRes = MessageUtil.getResponseData(req) as MArenaOperation;
        // EnterPvpDelegate reads this value before allowing a fight.
        FennoDexApplication.Instance.Variables["selfArena"] = objRes.ReArena;
        UIPvpController.Instance.fight.text = objRes.ReArena.FightingCapacity.ToString();
        GameObject root = FennoDexApplication.Instance.Variables["PvpSceneRoot"] as GameObject;
        PvpController rootCtrl = root.GetComponent<PvpController>();
        rootCtrl.updateRole();
        K0Util.instance.checkMessageExtension(objRes);
        UIManager.Instance.popUI(1, true);
        UIManager.waiting.hide();
    }
 
}
