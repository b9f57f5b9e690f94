/*
 * Opens the global backpack limited to equipment of the same type as the king equipment being
 * viewed. It also sets the "kingEquipMod" flag in Variables.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.model.bean.game.spec;
using com.message.thrift.city;
using FennoDex.Util;
using System.Collections.Generic;

public class OpenKingEquipChangeDelegate : UIDelegate {

	public UIKingEquipDetailInfoController ctrl;
	public override void onClick(GameObject obj)
	{
		string scene = FennoDexApplication.Instance.Variables["current_scene"] as string;
		GameObject uiRoot = FennoDexApplication.Instance.Variables [scene + "Root"] as GameObject;
		GameEvent evt1 = LuaUtil.createGameEvent("Game.PopUI");
		evt1.Param.Add("uiName","UIBackpack");
		evt1.Param.Add("bundleName","Global");
		Dictionary<string,object> param = new Dictionary<string, object>();
		param.Add("BagType","equip");
		// The equipment type becomes the Limit string.
		param.Add("Limit",ctrl.equipInfo.Type.ToString());
		evt1.Param.Add("param",param);
		// The flag is set before the backpack event is pushed.
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication. Instance.Variables,"kingEquipMod",true);
		EventManager.Instance.pushEvent(evt1,uiRoot);
	}
}
