/*
 * Closes UI on click by calling popUI on the UI manager with 2 and false; the clicked object is
 * not used.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using com.message.thrift.city;
using com.model.thrift.game;

public class PopChipSyntheicDelegate : UIDelegate
{
	public PopChipSyntheicDelegate() : base()
	{
	}
	
	public void onClick(GameObject obj) 
	{
		UIManager.Instance.popUI (2, false);
	}
}
