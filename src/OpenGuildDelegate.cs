/*
 * Opens the UIGuild screen from the Home bundle by pushing a Game.PopUI event to the HomeRoot
 * object, but only for a player without a guild.
 */
using System;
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

public class OpenGuildDelegate : UIDelegate {

	public void onClick(GameObject obj){
		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		// A null or empty GuildId both count as no guild; when a guild is set, the click does
		// nothing.
		if (profile.GuildId == null || profile.GuildId.Equals(string.Empty)) {
			GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
			GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
			ge.Param.Add("uiName", "UIGuild");
			ge.Param.Add("bundleName", "Home");
			EventManager.Instance.pushEvent(ge, homeRoot);
		}
	}

}
