/*
 * Shows a confirm dialog with the ui.confirm.name.founctionNotOpen string; confirm and cancel both
 * just hide it and finish.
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

public class FounctionNotOpenAction : ConfirmAction {
    LitJson.JsonData str;

    public FounctionNotOpenAction()
    {
    }

    
    public override void execute(IEvent e)
    {
        base.execute(e);
        object o = null;
        // When the config has no string table, str keeps its earlier value, null on first use, and
        // is still passed to the lookup.
        if (FennoDexApplication.Instance.Config.TryGetValue("string", out o)) { 
            str = (JsonData)o;
        }

        show(JsonUtil.getString(str, "ui.confirm.name.founctionNotOpen", new object[0]));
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
