/*
 * General confirm dialog set up from event params. These are an optional dialog name, a message
 * key resolved through the config "string" table with optional format arguments, and optional
 * confirm and cancel callbacks. Each button runs its callback once, clears it, hides the dialog
 * and finishes.
 */
using UnityEngine;

using LitJson;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Action;
using FennoDex.Event;

public class PopConfirmDlgAction : ConfirmAction
{

	public delegate void callBack();
	
	
	private callBack confirmDelegate;
	private callBack cancelDelegate;
	
	private JsonData str;
	
	public override void execute (FennoDex.Event.IEvent e)
	{
		base.execute (e);
		
		// Both callbacks are cleared on every execute so callbacks from an earlier dialog cannot
		// fire.
		confirmDelegate = null;
		cancelDelegate = null;
		
		if(e.Param.ContainsKey("dlgName"))
		{
			dlgName = (string)e.Param["dlgName"];
		}
		
		if(e.Param.ContainsKey("message"))
		{
			// The string table is looked up once and kept for later dialogs.
			if(str == null)
			{
				str = FennoDexApplication.Instance.Config["string"] as JsonData;
			}
			
			string key = (string)e.Param["message"];
			if(e.Param.ContainsKey("param"))
			{
				// "param" must be an object[]; any other type becomes null through the as cast.
				show(JsonUtil.getString(str, key, e.Param["param"] as object[]));
			}
			else
			{
				show(JsonUtil.getString(str, key));
			}
			
		}
		
		if(e.Param.ContainsKey("confirm"))
		{
			// A delegate of any other type yields null, so the button then just closes.
			confirmDelegate = e.Param["confirm"] as callBack;
		}
		
		if(e.Param.ContainsKey("cancel"))
		{
			cancelDelegate = e.Param["cancel"] as callBack;
		}
	}
	
	protected override void onConfirm ()
	{
		if(confirmDelegate != null)
		{
			confirmDelegate();
			confirmDelegate = null;
		}
		
		hide(false);
		finish();
	}
	
	protected override void onCancel ()
	{
		if(cancelDelegate != null)
		{
			cancelDelegate();
			cancelDelegate = null;
		}
		
		hide(false);
		finish();
	}
}
