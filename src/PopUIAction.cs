/*
 * Pushes a UI by bundle and name through UIManager, then initialises its UIController with the
 * event's "param" value, or with null if there is none. The param value is also kept as transData.
 * Everything runs within this call, so the waiting indicator is shown and hidden synchronously.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Action;

public class PopUIAction : NormalAction
{
    public override void execute(FennoDex.Event.IEvent e)
    {
        base.execute(e);

		FennoDex.UI.UIManager.waiting.show();

		object value = null;
		
        string uiName = e.Param["uiName"] as string;
        string bundleName = e.Param["bundleName"] as string;

		GameObject gameObj = FennoDex.UI.UIManager.Instance.pushUI(bundleName, uiName);
		
		
		// If pushUI returns null, initialisation is skipped but the action still finishes.
		if(gameObj != null)
		{
			UIController ctrl = gameObj.GetComponent<UIController>();
			if(e.Param.TryGetValue("param", out value))
			{
				Dictionary<string,object> _param = value as Dictionary<string,object>;
				ctrl.init(value);
				ctrl.transData = value;
			}else{
				ctrl.init(null);
			}
			
		}
		finish();
		FennoDex.UI.UIManager.waiting.hide();
    }
}
