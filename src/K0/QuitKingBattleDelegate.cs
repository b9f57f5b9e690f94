/*
 * Quits a kingdom battle after the player confirms. The click opens a confirm dialog, and its
 * confirm callback posts an MKingdomOperation of type COMPETITION_LOSE. The reply handler stores
 * any returned kingdom data, runs the broadcast check and switches to "KingScene". No cancel
 * callback is passed, so cancelling only closes the dialog.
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
/// 战役，退出判断
/// </summary>
public class QuitKingBattleDelegate:UIDelegate
{

	

	public void onClick(GameObject obj) {
		UIManager.Instance.popConfirmDlg("ui.Pvp.run ",new PopConfirmDlgAction.callBack(quitBattle),null,"CommonConfirm-2");
	}
	
	

	
	private void quitBattle()
	{
		
		HttpRequest httpRequest = HttpRequest.createInstance(typeof (MKingdomOperation));
		httpRequest.HandleMessage = new RequestCallback (handleKingMessage);
		MKingdomOperation operation = httpRequest.RequestData as MKingdomOperation;
		operation.OpType = MKingdomOperationConstants.COMPETITION_LOSE;
		
		HttpTransport.Instance.post (httpRequest);

	}
	
	/// <summary>
	/// The scene switch happens for any reply; ResKingdom is applied only when present.
	/// </summary>
	private void handleKingMessage(IRequest req)
	{
		MKingdomOperation resp = MessageUtil.getResponseData (req) as MKingdomOperation;
		if(resp.ResKingdom!=null){
			K0Util.instance.updatePlayerData(resp.ResKingdom);
		}
	
		//检查全局广播
		K0Util.instance.checkMessageExtension(resp);
		
		//退到王国场景
		GameEvent intoBattle= LuaUtil.createGameEvent ("Game.SwitchScene");
		intoBattle.Param.Add ("sceneName", "KingScene");
		EventManager.Instance.pushEvent (intoBattle, FennoDexApplication.Instance.gameObject);
		
		
	}

}
}
