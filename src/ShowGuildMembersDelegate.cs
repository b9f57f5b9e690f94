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

public class ShowGuildMembersDelegate : UIDelegate{
	
	public UIGuildCreatedController uiRootCtrl;
	
	public void onClick(GameObject obj){
		// Passes the current guild as "param" to the members panel of the home bundle.
		GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
		ge.Param.Add("uiName", "UIGuildMembers");
		ge.Param.Add("bundleName", "Home");
		ge.Param.Add("param", uiRootCtrl.guild);
		EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
	}
}
