/*
 * Posts a kingdom request of type SORT. The callback refreshes player data from ResKingdom and
 * stores ResKingdomList, sorted by DungeonRanking, under top100. After K0Util checks the message
 * extension and the waiting indicator is hidden, it pops up UIKingDetail-1 from Global, or
 * UIKingDetail-2 from Home when UIMainController reports isFriend, at the current scene's root.
 */
using System;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using com.message.thrift.global;
using com.model.thrift.game;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.UI;

public class OpenKingInfoDelegate : UIDelegate
{
	public OpenKingInfoDelegate()
	{
	}

	public void onClick(UnityEngine.GameObject obj)
	{
		HttpRequest req = HttpRequest.createInstance(typeof(MKingdomOperation));
		req.HandleMessage = new RequestCallback(handleHttpMessage);
		MKingdomOperation det = req.RequestData as MKingdomOperation;
		det.OpType = MKingdomOperationConstants.SORT;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}

	private void handleHttpMessage(IRequest req)
	{
		MKingdomOperation io = MessageUtil.getResponseData(req) as MKingdomOperation;
		if(io.ResKingdom != null){
			K0Util.instance.updatePlayerData(io.ResKingdom);
		}
		if(io.ResKingdomList != null){
			// The list is sorted in place before it is stored, so readers of top100 see it
			// ordered.
			io.ResKingdomList.Sort(comPare);
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "top100", io.ResKingdomList);
		}
		
		K0Util.instance.checkMessageExtension(io);
		UIManager.waiting.hide();
		
		String scene = FennoDexApplication.Instance.Variables["current_scene"] as String;
		UnityEngine.GameObject gameObj = FennoDexApplication.Instance.Variables[scene + "Root"] as UnityEngine.GameObject;
		
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		if(!UIMainController.Instance.isFriend){
			evt.Param.Add("uiName", "UIKingDetail-1");
			evt.Param.Add("bundleName", "Global");
		}else if(UIMainController.Instance.isFriend){
			evt.Param.Add("uiName", "UIKingDetail-2");
			evt.Param.Add("bundleName", "Home");
		}
		EventManager.Instance.pushEvent(evt, gameObj);
	}

	private int comPare(DKingdom left, DKingdom right)
	{
		// Sorts ascending by DungeonRanking: rankings 3 and 1 compare as 1, which puts 1 first.
		// Equal rankings give 0, and List.Sort is not stable, so their order may change.
		if (left.DungeonRanking > right.DungeonRanking)
			return 1;
		if (left.DungeonRanking < right.DungeonRanking)
			return -1;
		return 0;
	}
}
