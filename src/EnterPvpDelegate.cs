/*
 * Starts an arena fight from the enemy preparation screen. A click checks three conditions in
 * order: the player's own arena record in "selfArena", a full team, and at least one remaining
 * attempt. It then posts a fight request carrying the preparation screen's profile data. The
 * response raises "Game.EnterPvp" with that screen's controller attached.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using com.message.thrift.city;
using com.model.thrift.game;

public class EnterPvpDelegate : UIDelegate {

    public GameObject root;
	
	public void onClick (GameObject obj) {
        // "selfArena" is written by SaveBattleArrayDelegate's response handler; without it the
        // click does nothing and shows no message.
        DArena my = FennoDexApplication.Instance.Variables["selfArena"] as DArena;
        if (my == null)
        {
            return;
        }
        UIPvpEnemyPrepareController preCtrl = root.GetComponent<UIPvpEnemyPrepareController>();
        // Exactly five heroes are required, so four or six both show the error dialog.
        if (preCtrl.teamCtrl.Count != 5)
        {
            UIManager.Instance.popErrorDlg("ui.confirmDlg.error.people no enough");
            return;
        }
        if (my.ChallentNum <= 0)
        {
            GameEvent e = LuaUtil.createGameEvent(FrameworkEventType.COMMON_ERROR);
            e.Param.Add("message", "have no challent num");
            EventManager.Instance.pushEvent(e, FennoDexApplication.Instance.gameObject);
            return;
        }
        HttpRequest req = HttpRequest.createInstance(typeof(MArenaOperation));
        req.HandleMessage = handleMessage;
        MArenaOperation objRna = req.RequestData as MArenaOperation;
        objRna.OpType = MArenaOperationConstants.FIGHT;
        objRna.ReArena = preCtrl.profileData;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
	}

    private void handleMessage(IRequest req)
    {
        MArenaOperation objRes = MessageUtil.getResponseData(req) as MArenaOperation;
        
        // The preparation controller travels with the event as its "UIPvpEnemyPrepareController"
        // parameter.
        GameEvent e = LuaUtil.createGameEvent("Game.EnterPvp");
        UIPvpEnemyPrepareController preCtrl = root.GetComponent<UIPvpEnemyPrepareController>();
        e.Param.Add("UIPvpEnemyPrepareController", preCtrl);
        EventManager.Instance.pushEvent(e, root);
        K0Util.instance.checkMessageExtension(objRes);
        UIManager.waiting.hide();
    }
}
