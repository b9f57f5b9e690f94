/*
 * Handles a buy tap on the gem detail panel. When the player's resource at index 1 covers the
 * gem's sale price, it raises "Game.BuyEquip" with the gem id under "awardId"; otherwise it raises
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



public class BuyShopAwardDelegate : UIDelegate
{
    public GameObject uiRoot;

    UIGemDetailController shopDetailCtrl;
    DCity cityData;

    public void onClick(GameObject obj)
    {
        shopDetailCtrl = uiRoot.GetComponent<UIGemDetailController>();
        cityData = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        GameObject ui_root = uiRoot;

        IGem gemSpec = shopDetailCtrl.gemSpec;
        if (playerData.CurRes[1] - gemSpec.SalePrice[1] >= 0)
        {
            GameEvent evt = LuaUtil.createGameEvent("Game.BuyEquip");
            // The event name matches the equipment purchase; only the parameter key and its value
            // differ.
            evt.Param.Add("awardId", gemSpec.Id);
            EventManager.Instance.pushEvent(evt, ui_root);
        }
        else
        {
            // Unlike the success branch, the shortfall event is pushed with pushEventAndExcute.
            GameEvent evt = LuaUtil.createGameEvent("Game.BuyField");
            EventManager.Instance.pushEventAndExcute(evt, ui_root);
        }
    }
}
