/*
 * Shows the UIKingDetailInfo-1 panel for the equipment held by the UIBackItemController on uiRoot.
 * onClick picks the open type and caches the item. openDtail then looks up the equipment's spec by
 * RefId and sends it with that type to the pop-up, so the two private fields carry state from the
 * first call to the second.
 */
using System;
using FennoDex.Delegate;
using com.model.thrift.game;
using com.model.bean.game.spec;

using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Event;
using System.Collections.Generic;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using FennoDex.UI;

public class OpenEquipDetailDelegate : UIDelegate
{
	public UnityEngine.GameObject uiRoot;
	private DEquip equip;
	private string type;

	public OpenEquipDetailDelegate()
	{
	}

	public void onClick(UnityEngine.GameObject obj)
	{
		UIBackItemController ctl = uiRoot.GetComponent<UIBackItemController>();
		equip = ctl.ItemData as DEquip;
		
		// Only the presence of the kingEquipMod key matters, not its value: present gives "equip"
		// and absent gives "bag".
		if(FennoDexApplication.Instance.Variables.ContainsKey("kingEquipMod"))
		{
			type = "equip";
		}else{
			type = "bag";
		}


		openDtail();
	}

	private void openDtail()
	{
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIKingDetailInfo-1");
		evt.Param.Add("bundleName", "Global");

		Dictionary<String,Object> param = new Dictionary<string, object>();
		IEquip specEquip = FennoDexApplication.getSpecItem<IEquip>(equip.RefId);
		param.Add("equipInfo",specEquip);
		param.Add("openType",type);
		evt.Param.Add("param",param);

		EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
	}
}
