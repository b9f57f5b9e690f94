/*
 * Shows an error dialog. It plays the "error-1" UI sound and resolves the "message" key through
 * the config "string" table, with optional "param" arguments. Either button only hides the dialog
 * and finishes.
 */
using UnityEngine;
using LitJson;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Action;

public class PopErrorAction : ConfirmAction{
	public AudioClip errorClip;
	protected override void onConfirm ()
	{
		hide(false);
		finish();
	}
	
	protected override void onCancel ()
	{
		hide(false);
		finish();
	}

    public override void execute(FennoDex.Event.IEvent e)
    {
        base.execute(e);
		AudioManager.instance.playUiSound("error-1",gameObject,false);
		object value;
		// Without a message key no dialog is shown, but the sound has already played.
		if(e.Param.TryGetValue("message",out value))
		{
			string rawStr = value as string;
			JsonData strJson = null;
			// If the config lacks "string", strJson stays null when it is passed to JsonUtil.
			if(FennoDexApplication.Instance.Config.TryGetValue("string",out value))
			{
				strJson = (JsonData)value;
			}
			if(e.Param.TryGetValue("param",out value))
			{//有参数
				show(JsonUtil.getString(strJson,rawStr,e.Param["param"] as object[]));
			}else{
				show(JsonUtil.getString(strJson,rawStr));
			}
		}
    }
}
