/*
 * Forwards the click by calling openShop on the UIRebrithHeroController assigned to rootCtrl,
 * which must be set before a click.
 */
using UnityEngine;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;

public class OpenShopFromSmeltDelegate: UIDelegate
{
	public UIRebrithHeroController rootCtrl;

	public OpenShopFromSmeltDelegate() : base()
	{
	}
	
	public void onClick(GameObject obj) 
	{
		rootCtrl.openShop ();
	}
}
