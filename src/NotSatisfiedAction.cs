/*
 * Shows a confirm dialog with the ui.task.Not.Satisfied string, but only when the event is named
 * Game.NotSatisfied; either button pops one UI and finishes.
 */
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.UI;
using LitJson;
using FennoDex.Util;

public class NotSatisfiedAction : ConfirmAction 
{

	public NotSatisfiedAction () 
    {
	}

	public override void execute(IEvent e) {	
		base.execute(e);
        JsonData str = FennoDexApplication.Instance.Config["string"] as JsonData;
        // For any other event name, no dialog is shown here.
        if (e.Name.Equals("Game.NotSatisfied"))
        {
            show(JsonUtil.getString(str, "ui.task.Not.Satisfied", new object[0]));
        }
    }

    protected override void onConfirm()
    {
        UIManager.Instance.popUI(1,false);
        finish();
    }

    protected override void onCancel()
    {
        UIManager.Instance.popUI(1, false);
        finish();
    }
}
