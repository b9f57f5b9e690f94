/*
 * Asks the player to confirm entering PvP, with the prompt text taken from the "ui.Pvp.enter"
 * config string. On confirm it proceeds only when a "selfArena" variable exists: it stores the
 * prepare controller's team, pushes a scene switch to "Battle-PVP" and closes all UI. Cancel just
 * hides and finishes the action.
 */
using System;
using UnityEngine;

public class EnterPvpAction : FennoDex.Action.ConfirmAction
{
    LitJson.JsonData str;
    UIPvpEnemyPrepareController ctrl;

    public EnterPvpAction()
    { 
    }

    public override void execute(FennoDex.Event.IEvent e)
    {
        base.execute(e);
        // The controller is kept from the triggering event because onConfirm later reads its
        // teamCtrl.
        this.ctrl = e.Param["UIPvpEnemyPrepareController"] as UIPvpEnemyPrepareController;
        LitJson.JsonData config = FennoDex.Application.FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        this.show(FennoDex.Util.JsonUtil.getString(config, "ui.Pvp.enter"));
    }

	protected override void onConfirm ()
	{
        object selfArenaObj = null;
        bool isSelfArena =  FennoDex.Application.FennoDexApplication.Instance.Variables.TryGetValue("selfArena", out selfArenaObj);
		// Without "selfArena" the dialog is neither hidden nor finished, so it stays open.
		if (isSelfArena){
			var selfArena = FennoDex.Application.FennoDexApplication.Instance.Variables ["selfArena"] as com.model.thrift.game.DArena;
            FennoDex.Util.LuaUtil.setValueWithStringKeyToDictionary(FennoDex.Application.FennoDexApplication.Instance.Variables, "selfPvpHeroList", ctrl.teamCtrl);
            FennoDex.Event.GameEvent switchSceneEvent =  FennoDex.Util.LuaUtil.createGameEvent("Game.SwitchScene");
            switchSceneEvent.Param.Add("sceneName", "Battle-PVP");
            FennoDex.Event.EventManager.Instance.pushEvent(switchSceneEvent, FennoDex.Application.FennoDexApplication.Instance.gameObject);
            FennoDex.UI.UIManager.Instance.popAllUI();
            this.hide(true);
            this.finish();
		}
	}

	protected override void onCancel ()
	{
        this.hide(true);
        this.finish();
	}
}
