/*
 * Closes popUINumber dialogs from the UI stack when clicked, one by default.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;

public class CloseDlgDelegate : FennoDex.Delegate.UIDelegate
{
	public int popUINumber = 1;

	public void onClick(GameObject obj)
	{
		UIManager.Instance.popUI(popUINumber , false);
	}
}
