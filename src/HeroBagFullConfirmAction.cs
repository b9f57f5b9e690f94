/*
 * Shows a confirm dialog with the ui.confirm.name.HeroBagFull string from the configured string
 * table; either button hides it and finishes, with no other effect.
 */
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;

public class HeroBagFullConfirmAction : ConfirmAction 
{
    public HeroBagFullConfirmAction()
    {
    }

    
    public override void execute(IEvent e)
    {
        base.execute(e);

        // Unlike the TryGetValue lookups used elsewhere, indexing Config requires the string entry
        // to exist.
        JsonData str = FennoDexApplication.Instance.Config["string"] as JsonData;
        show(JsonUtil.getString(str, "ui.confirm.name.HeroBagFull", new object[0]));
    }

    protected override void onConfirm()
    {
        hide();
        finish();
    }

    protected override void onCancel()
    {
        hide();
        finish();
    }
}
