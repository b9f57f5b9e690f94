/*
 * Leaves a PvP battle as a loss through a confirm dialog. The click pauses the game with
 * Time.timeScale 0, and both dialog callbacks set it back to 1. Confirm posts an MArenaOperation
 * of type LOSE carrying the stored "enemyArena"; cancel only resumes play. The reply updates
 * "selfArena" when one is returned, switches to "PvpScene", runs the broadcast check and closes
 * all UI.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;

using K0.Native;
namespace K0{
/// <summary>
/// 退出pvp
/// </summary>
public class QuitPvpDelegate:UIDelegate
{

	public void onClick(GameObject obj) {
		UIManager.Instance.popConfirmDlg("ui.Pvp.run ",new PopConfirmDlgAction.callBack(battleFail),new PopConfirmDlgAction.callBack(backBattle),"CommonConfirm-2");
		// The pause holds until one of the two dialog callbacks runs.
		Time.timeScale = 0f;
	}

	
	

	
	
	private void battleFail()
	{
		
		HttpRequest httpRequest = HttpRequest.createInstance(typeof (MArenaOperation));
		httpRequest.HandleMessage = new RequestCallback (handleHttpMessage);
		MArenaOperation operation = httpRequest.RequestData as MArenaOperation;
		operation.OpType = MArenaOperationConstants.LOSE;
		//敌方
		DArena defArena=FennoDexApplication.Instance.Variables["enemyArena"] as DArena;
		operation.ReArena = defArena;
		HttpTransport.Instance.post (httpRequest);
		UIManager.waiting.show();
		
		// Time resumes as soon as the request is sent, not when the reply arrives; the waiting
		// overlay covers the gap.
		Time.timeScale =1f;
	}
	
	private void backBattle()
	{
		Time.timeScale =1f;
	}
	
	
	private void handleHttpMessage(IRequest req)
	{
		var resp = MessageUtil.getResponseData (req) as MArenaOperation;
		if(resp.ReArena!=null){
			FennoDexApplication.Instance.Variables["selfArena"]=resp.ReArena;
		}
		
		//退出去
		
		GameEvent intoBattle= LuaUtil.createGameEvent ("Game.SwitchScene");
		intoBattle.Param.Add ("sceneName", "PvpScene");
		EventManager.Instance.pushEvent (intoBattle, FennoDexApplication.Instance.gameObject);
		
		//检查全局广播
		K0Util.instance.checkMessageExtension(resp);
		
		UIManager.Instance.popAllUI();
		
		UIManager.waiting.hide ();
	}
}
}
