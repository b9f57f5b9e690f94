/*
 * Opens a popup from a PVP role entry. Clicking sends a "Game.PopUI" event for "UIPvpzhenrong-1"
 * in bundle "PvpScene" and passes the root's PvpRoleItemController as "param".
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Event;
using FennoDex.Util;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Network.Http;
using FennoDex.Application;

public class OpenPvpPrepareController : AbstractController , IInteractional{

	public bool isEnemy = false;
	public GameObject root;
	public override void onClick(){
		PvpRoleItemController con = root.GetComponent<PvpRoleItemController>();
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIPvpzhenrong-1");
		evt.Param.Add("bundleName", "PvpScene");
		evt.Param.Add("param",con );
		EventManager.Instance.pushEvent (evt, root);
		
	}
	
}
