/*
 * Opens the rebirth panel named by bundleName and uiName, but players at level 5 or below get an
 * error dialog instead. When the pushed panel has a UIController, its UIRebrithHeroController is
 * initialised with an empty dictionary and ui-rebirth is set to 2 in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Application;

/// <summary>
/// 弹出重生UI
/// </summary>
public class PopUIHeroBagDelegate : UIDelegate
{
	
	public string uiName;
	public string bundleName;
	public string transData;
	
	public PopUIHeroBagDelegate() : base()
	{
		
	}
	
	public void onClick(GameObject obj)
	{
		var playerprofile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		if (playerprofile.Level <= 5) {

				UIManager.Instance.popErrorDlg("ui.rebirth.overlv5");

				return;
		}
		
		Dictionary<string, object> param = new Dictionary<string, object>();
		GameObject go = UIManager.Instance.pushUI(bundleName, uiName);
		UIController uiController = go.GetComponent<UIController>();

		if(uiController != null)
		{
				UIRebrithHeroController ctrl = go.GetComponent<UIRebrithHeroController>();
				ctrl.init(param);

				PlayerPrefs.SetInt ("ui-rebirth", 2);
		}
	}
}
