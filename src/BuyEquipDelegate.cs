/*
 * Handles a buy tap on the equipment shop detail panel. It reads the equipment spec from the
 * detail controller two levels up. If the player's resource at index 1 covers the price, it raises
 * "Game.BuyEquip" with the spec under "equip" and pops the top UI; otherwise it raises
 * "Game.BuyField".
 */
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Event;
using FennoDex.UI;
using com.message.thrift.city;



public class BuyEquipDelegate : UIDelegate
{   
    public GameObject uiRoot;
    private UIShopEquipDetailController shopDetailCtrl;
    private DCity cityData;

    public void onClick(GameObject obj)
    {
        shopDetailCtrl = transform.parent.parent.gameObject.GetComponent<UIShopEquipDetailController>();
        cityData = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        GameObject ui_root = uiRoot;

        IEquip equipSpec = shopDetailCtrl.equipInfo;

        // Equal stock and price pass, since a difference of 0 is accepted.
        if (playerData.CurRes[1] - equipSpec.EquipPrice[1] >= 0)
        {
            
            GameEvent evt = LuaUtil.createGameEvent("Game.BuyEquip");
            evt.Param.Add("equip", equipSpec);
            EventManager.Instance.pushEvent(evt, ui_root);
            UIManager.Instance.popUI(1, true);
        }
        else
        {
            GameEvent evt = LuaUtil.createGameEvent("Game.BuyField");
            EventManager.Instance.pushEventAndExcute(evt, ui_root);
        }
    }
}
