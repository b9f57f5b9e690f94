/*
 * Confirm-dialog action: an event named "Game.requestFriend.field" shows the configured string for
 * its key, and both confirm and cancel close one UI level and finish the action.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using LitJson;
using FennoDex.Action;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;

public class RequestFriendFieldAction : ConfirmAction {
	public override void execute(IEvent e) {
		base.execute(e);
		JsonData str = FennoDexApplication.Instance.Config["string"] as JsonData;
		if (e.Name.Equals("Game.requestFriend.field")) {
			show(JsonUtil.getString(str, "ui.buy.equip.no.enough.money"));
		}
	}

	protected override void onConfirm() {
		UIManager.Instance.popUI (1, false);
		finish();
	}

	protected override void onCancel() {
		UIManager.Instance.popUI (1, false);
		finish();
	}
}
