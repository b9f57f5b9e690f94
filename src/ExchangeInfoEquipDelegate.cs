/*
 * Builds a Game.ExchangeEquip event for the hero-info screen. The hero comes from the shared
 * HeroInfoData variable, the equip from the item controller's data, and heroInfo is true. The
 * event is pushed and executed against uiRoot.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.game;
using FennoDex.Application;

public class ExchangeInfoEquipDelegate:UIDelegate
{
		public GameObject uiRoot;
	
		public void onClick (GameObject obj)
		{
				UIInfoEquipGiveItemController ctrl = uiRoot.GetComponent<UIInfoEquipGiveItemController> ();
				GameObject rootHandler = uiRoot;
				DHero hero = FennoDexApplication.Instance.Variables["HeroInfoData"] as DHero;
				GameEvent ge = LuaUtil.createGameEvent ("Game.ExchangeEquip");
				ge.Param.Add ("hero", hero);
				ge.Param.Add ("equip", ctrl.data);
				ge.Param.Add("heroInfo",true);
				EventManager.Instance.pushEventAndExcute (ge, rootHandler);
		}
}
