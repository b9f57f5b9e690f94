/*
 * Shows a confirm dialog with the localized ui.playerInfo.error text, or the raw key when no
 * string table is configured. Confirming opens registration on the login controller taken from the
 * event, and either choice pops one UI and finishes.
 */
using FennoDex.Action;
using FennoDex.Event;
using LitJson;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.UI;

public class ErrorInfoAction : ConfirmAction 
{
    private LoginController ctrl;

    public ErrorInfoAction()
    {
    }

    public override void execute(IEvent e)
    {
        base.execute(e);

        // The login controller is used only on confirm, so cancel does not depend on it.
        this.ctrl = e.Param["loginCtrl"] as LoginController;

        JsonData stringData = null;
        object o = null;
        if (FennoDexApplication.Instance.Config.TryGetValue("string", out o)) { 
            stringData = (JsonData)o;
            show(JsonUtil.getString(stringData, "ui.playerInfo.error", new object[0]));
        }
        else
        {
            show("ui.playerInfo.error");
        }
    }

    protected override void onConfirm()
    {
        ctrl.showRegister();
        UIManager.Instance.popUI(1, false);
        finish();
    }

    protected override void onCancel()
    {
        UIManager.Instance.popUI(1, false);
        finish();
    }
}
