/*
 * Opens the soul box panel UIPubHeroHunXia at the Home root unless the VIP check for soul box "1"
 * returns 0; in that case an error dialog shows the box's see and use VIP levels.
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

public class OpenUISouBoxManagerDelegate : UIDelegate
{
	public OpenUISouBoxManagerDelegate():base()
	{
	}
	
	public void onClick(GameObject obj)
	{
			var box=FennoDexApplication.getSpecItem<ISoulBox>("1");
			// Only 0 blocks here, while the summon delegate also blocks on 1.
			if(VipPrivilegeManager.instance.getVipSoulBox(box)==0)
			{
				UIManager.Instance.popErrorDlg("ui.box.vip",box.SeeVipLv,box.UseVipLv);		
			}
			else
			{
				GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
				GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
				ge.Param.Add("uiName", "UIPubHeroHunXia");
				ge.Param.Add("bundleName","Home");
				EventManager.Instance.pushEvent(ge, homeRoot);
			}

		
	}
	
}
