/*
 * Shows a confirm dialog with the HeroToChips text from the "string" config; confirm and cancel
 * both just hide the dialog and finish.
 */
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;

public class SummonHeroToChipsConfirmAction : ConfirmAction
{	
	public override void execute(IEvent e)
	{
		base.execute(e);
		
		JsonData jsonData = FennoDexApplication.Instance.Config["string"] as JsonData;
		this.show(JsonUtil.getString(jsonData, "ui.confirm.name.HeroToChips"));
		
	}
	
	#region implements of ConfirmAction
	
	protected override void onConfirm()
	{
		this.hide(false);
		this.finish();
	}
	
	protected override void onCancel()
	{
		this.hide(false);
		this.finish();
	}
	
	#endregion
}
