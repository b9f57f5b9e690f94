/*
 * Shows a notice whose text is chosen by the event name, then closes it the same way whether it is
 * confirmed or cancelled; no request is sent.
 */
using System;
using FennoDex.Event;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.UI;
using FennoDex.Util;
using com.message.thrift.city;
using com.model.thrift.game;
using LitJson;
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Network.Http.Request;
using K0;


public class BuyFieldAction : ConfirmAction
{
    public BuyFieldAction() : base() { }

    public override void execute(IEvent e)
    {
        base.execute(e);
        JsonData config = FennoDexApplication.Instance.Config["string"] as JsonData;

        // Names are compared exactly and each one maps to its own string key, so an event matching
        // none of these names shows nothing after base.execute.
        if (e.Name.Equals ("Game.BuyField")) {
            show(JsonUtil.getString(config, "ui.buy.equip.no.enough.money"));
        }

        if (e.Name.Equals ("Game.HaveSameHero")) {
            show(JsonUtil.getString(config, "ui.compose.hero.Have.Same.Hero"));
        }

        if (e.Name.Equals ("Game.NumNotEnough")) {
            show(JsonUtil.getString(config, "ui.have.no.enough.chip"));
        }

        if (e.Name.Equals ("Game.FriendBed")) {
            show(JsonUtil.getString(config, "ui.have.no.Friend"));
        }

        if (e.Name.Equals ("Game.isHaveBuilding")) {
            show(JsonUtil.getString(config, "ui.have.building.is.building"));
        }

    }

    protected override void onConfirm()
    {

        // Confirm and cancel both pop one UI layer and end the action, so either button just
        // dismisses the notice.
        UIManager.Instance.popUI(1, false);
        finish();
    }

    protected override void onCancel()
    {
        UIManager.Instance.popUI(1, false);
        finish();
    }
}
