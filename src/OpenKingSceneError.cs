/*
 * Confirmation dialog that shows the "ui.building.carriage.error" string from the "string" config;
 * confirming and cancelling both pop one UI layer and finish the action.
 */
using FennoDex.Action;
using FennoDex.Application;

using FennoDex.UI;

using FennoDex.Util;
using UnityEngine;

public class OpenKingSceneError : ConfirmAction
{
    public OpenKingSceneError()
    {

    }

    public override void execute(FennoDex.Event.IEvent e)
    {
        // base.execute runs first, before the text is looked up and shown.
        base.execute(e);
        LitJson.JsonData str = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        show(JsonUtil.getString(str, "ui.building.carriage.error"));

    }

    protected override void onConfirm()
    {
        UIManager.Instance.popUI(1, false);
        finish();
    }

    protected override void onCancel()
    {
        UIManager.Instance.popUI(1, false);
        finish();
    }
}
