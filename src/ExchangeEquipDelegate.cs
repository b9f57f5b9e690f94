/*
 * Builds a Game.ExchangeEquip event from the give-item controller, taking the hero from its data
 * and the equip from its root's transData with heroInfo false, and runs it against uiRoot.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;

public class ExchangeEquipDelegate:UIDelegate
{
		public GameObject uiRoot;
	
		public void onClick (GameObject obj)
		{
				UIEquipGiveItemController ctrl = uiRoot.GetComponent<UIEquipGiveItemController> ();
				GameObject rootHandler = uiRoot;
				GameEvent ge = LuaUtil.createGameEvent ("Game.ExchangeEquip");
				ge.Param.Add ("hero", ctrl.data);
				ge.Param.Add ("equip", ctrl.uiRoot.transData);
				ge.Param.Add("heroInfo",false);
				EventManager.Instance.pushEventAndExcute (ge, rootHandler);
		}
}
