/*
 * Opens the soul box summon panel UIPubHeroHunXia-1 at the Home root when the VIP value for soul
 * box "1" is above 1. At 1 or below, an error dialog shows the box's see and use VIP levels.
 */
using UnityEngine;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Delegate;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.bean.game.spec;

public class OpenUISummonSouBoxDelegate : UIDelegate
{
	public OpenUISummonSouBoxDelegate():base()
	{
	}
	
	public void onClick(GameObject obj)
	{
		var box=FennoDexApplication.getSpecItem<ISoulBox>("1");
		// For example, a value of 1 still shows the error, while 2 opens the panel.
		if(VipPrivilegeManager.instance.getVipSoulBox(box)<=1)
		{
			UIManager.Instance.popErrorDlg("ui.box.vip",box.SeeVipLv,box.UseVipLv);		
		}
		else
		{
			GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
			GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
			ge.Param.Add("uiName", "UIPubHeroHunXia-1");
			ge.Param.Add("bundleName","Home");
			EventManager.Instance.pushEvent(ge, homeRoot);
		}
		
		
	}
	
}
