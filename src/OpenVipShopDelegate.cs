/*
 * Opens the VIP panel UIVipLevel-1 from the Home bundle on the application object. A click on the
 * object named chongzhi opens it in shop mode; any other object opens it in privilege mode.
 */
using System;
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;
using com.model.bean.game.spec;
using com.message.thrift.city;
using com.model.thrift.game;

public class OpenVipShopDelegate:UIDelegate{
	
	public OpenVipShopDelegate() : base()
	{
		
	}

	public void onClick(GameObject obj)
	{
		// Exact, case-sensitive name match, so any other name falls to privilege mode.
		if (obj.name.Equals("chongzhi"))
		{
			GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
			ge.Param.Add("uiName", "UIVipLevel-1");
			ge.Param.Add("bundleName","Home");
			ge.Param.Add("param",UIVipShowType.VST_SHOP);
			EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
		}
		else
		{
			GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
			ge.Param.Add("uiName", "UIVipLevel-1");
			ge.Param.Add("bundleName","Home");
			ge.Param.Add("param",UIVipShowType.VST_PRIVILEGE);
			EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
		}
	}
}
