/*
 * Raises the event that explains why a chip compose cannot proceed. The parent of the clicked
 * object decides the kind: UIHeroChipSynthetic reads the hero chip, UIEquipChipSynthetic reads the
 * equipment chip. Game.NumNotEnough is raised when the chip count is below the spec's NeedNum.
 * Game.BuyField is raised when the gold price exceeds the player's gold. When both checks pass, or
 * the parent has another name, nothing happens.
 */
using UnityEngine;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Event;

public class ComposeFieldDelegate : UIDelegate {
	public GameObject uiRoot;

	public void onClick(GameObject obj)
	{
		var pData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		if(obj.transform.parent.gameObject.name.Equals("UIHeroChipSynthetic"))
		{
			UIHeroChipSyntheticController ctrl = uiRoot.GetComponent<UIHeroChipSyntheticController>();
			DChip chipData = ctrl.chipData;
			//获取武将合成书的数据
			IHero spec = FennoDexApplication.getSpecItem<IHero>(chipData.RefId);
			//校验这两个条件
			if(chipData.ChipNum < spec.NeedNum)
			{
				GameEvent e = LuaUtil.createGameEvent("Game.NumNotEnough");
            	EventManager.Instance.pushEventAndExcute(e, uiRoot);
			}
			else if(spec.HeroComposePirce[(int)ResourceType.GOLD] > pData.CurRes[(int)ResourceType.GOLD])
			{
				// Gold is checked only after the count, so a player short on both sees just the
				// count event. A price equal to the player's gold raises nothing.
				GameEvent e = LuaUtil.createGameEvent("Game.BuyField");
            	EventManager.Instance.pushEventAndExcute(e, uiRoot);
			}
		}
		else if(obj.transform.parent.gameObject.name.Equals("UIEquipChipSynthetic"))
		{	
			UIEquipChipSyntheticController ctrl = uiRoot.GetComponent<UIEquipChipSyntheticController>();
			DChip chipData = ctrl.chipData;
			//获取装备合成书的数据
			IEquip spec = FennoDexApplication.getSpecItem<IEquip>(chipData.RefId);
			//校验这两个条件
			if(chipData.ChipNum<spec.NeedNum)
			{
				GameEvent e = LuaUtil.createGameEvent("Game.NumNotEnough");
            	EventManager.Instance.pushEventAndExcute(e, uiRoot);
			}
			else if(spec.ComposePrice[(int)ResourceType.GOLD] > pData.CurRes[(int)ResourceType.GOLD])
			{
				// Same order as the hero branch, but the price comes from the equipment spec's
				// ComposePrice.
				GameEvent e = LuaUtil.createGameEvent("Game.BuyField");
            	EventManager.Instance.pushEventAndExcute(e, uiRoot);
			}
		}
	}
}
