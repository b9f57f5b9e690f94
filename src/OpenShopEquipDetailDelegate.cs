/*
 * Opens the shop detail popup for the item shown by shopCtrl. It first stores the shop item id and
 * count in shared Variables under selectShopItem and selectShopItemNum, then calls openShopDetail
 * in "buy" mode at the current scene root.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;

/// <summary>
/// 通用统一商店道具详情打开delegate
/// </summary>
public class OpenShopEquipDetailDelegate : UIDelegate
{
	public UIShopItemController shopCtrl;
	
	public OpenShopEquipDetailDelegate() : base ()
	{
		
	}

	public void onClick(GameObject obj)
	{
		string currentScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
		GameObject mainRoot = FennoDexApplication.Instance.Variables[currentScene+"Root"] as GameObject;

		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "selectShopItem", shopCtrl.shopItemId);
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "selectShopItemNum", shopCtrl.ItemNum);

		if(shopCtrl.isChip) {//碎片
			// Chips are looked up with a "c-" prefix, so ref id "101" becomes "c-101".
			LuaUtil.openShopDetail("c-"+shopCtrl.refId, mainRoot,"buy");
		} else {//非碎片
			LuaUtil.openShopDetail(shopCtrl.refId, mainRoot,"buy");
		}
	}
}
