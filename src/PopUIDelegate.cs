/*
 * Pushes the panel named by bundleName and uiName onto the UI stack. If the panel has a
 * UIController, that controller gets transData both as a field and through init.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Application;

/// <summary>
/// 弹出面板
/// 弹出 bundleName/prefab/uiName 的面板
/// </summary>
public class PopUIDelegate : UIDelegate
{

public string uiName;
public string bundleName;
public string transData;

public PopUIDelegate() : base()
{

}

public void onClick(GameObject obj)
{
	GameObject view = UIManager.Instance.pushUI(bundleName, uiName);
	UIController uiController = view.GetComponent<UIController>();
	if (uiController != null)
	{
		UIController ctrl = view.GetComponent<UIController>();
		ctrl.transData = transData;
		ctrl.init(transData);
	}
}

}
