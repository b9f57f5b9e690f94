/*
 * Starts devouring: takes the two heroes and the cost from the chip item controller on uiRoot and
 * checks them against the player's level and first resource. It then runs either a Game.DevourHero
 * event or the Game.BuyField shop event.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Application;
using System.Collections.Generic;
using FennoDex.UI;

public class BeginDevourDelegate : UIDelegate
{
    public GameObject uiRoot;
    /// <summary>
    /// Handed to the DevourHero event; it holds heroData1 and heroData2.
    /// </summary>
    private Dictionary<string, object> param = new Dictionary<string, object>();
    public BeginDevourDelegate()
    {

    }

    //开始吞噬
    public void onClick(GameObject obj)
    {
        GameObject homeObject = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

        UIHeroChipItemInController ctrl = uiRoot.GetComponent<UIHeroChipItemInController>();

        int cost = ctrl.constMoney;
        DHero devourHero = ctrl.heroData1;
        DHero heroChipHero = ctrl.heroData2;
        if (heroChipHero == null)
        {
            return;
        }

        // The devoured hero must stay below the player's level; equal levels, e.g. 30 and 30, are
        // refused.
        if (player.Level <= devourHero.Level)
        {
            UIManager.Instance.popErrorDlg("ui.confirm.error.can.not.more.than.playerLevel");
            return;
        }

        // Exactly enough is accepted: 500 held against a cost of 500 proceeds, while 400 opens the
        // shop.
        if ((player.CurRes[0] - cost) >= 0)
        {
            GameObject OpenHomeRoot = uiRoot;
            GameEvent devourEvent = LuaUtil.createGameEvent("Game.DevourHero");
            // The event holds this same dictionary object, so the hero entries written after this
            // line are seen when it runs.
            devourEvent.Param.Add("param", param);
            LuaUtil.setValueWithStringKeyToDictionary(param, "heroData1", devourHero);
            // The dictionary is reused across clicks, so heroData2 is set again on each click.
            param["heroData2"] = heroChipHero;

            
            EventManager.Instance.pushEventAndExcute(devourEvent, OpenHomeRoot);
        }
        else
        {
            GameEvent OpenShopEvent = LuaUtil.createGameEvent("Game.BuyField");

            EventManager.Instance.pushEventAndExcute(OpenShopEvent, uiRoot);
        }
    }


}
