using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.UI;

using FennoDex.Util;
using UnityEngine;


/// <summary>
/// Confirm dialog. "Game.NoEnemy" shows the field text and any other event shows the attempts text.
/// Both buttons close one UI layer and finish.
/// </summary>
public class MatchingFieldAction : ConfirmAction
{
    public MatchingFieldAction()
    {

    }

    public override void execute(IEvent e)
    {
        base.execute(e);
        LitJson.JsonData str = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        if (e.Name.Equals("Game.NoEnemy"))
        {
            show(JsonUtil.getString(str, "ui.matching.field"));
        }
        else
        {
            show(JsonUtil.getString(str, "ui.challent.num"));
        }
        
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
