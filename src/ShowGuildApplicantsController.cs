/*
 * Opens the UIGuildApplicants screen through a Game.PopUI event and hands it the guild held by the
 * parent UIGuildCreatedController; the click makes no request of its own.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network;
using FennoDex.Network.Http;
using com.model.thrift.game;
using com.message.thrift.city;
using NHttp = FennoDex.Network.Http;

public class ShowGuildApplicantsController : UIDelegate {

	public UIGuildCreatedController uiRootCtrl;
	
	public void onClick(GameObject obj) {
		// Sends the current guild as "param" to the applicants panel of the home bundle.
		GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
		ge.Param.Add("uiName", "UIGuildApplicants");
		ge.Param.Add("bundleName", "Home");
		// uiRootCtrl.guild is read at click time, so the screen gets the guild the parent holds at
		// that moment.
		ge.Param.Add("param", uiRootCtrl.guild);
		EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
	}

}
