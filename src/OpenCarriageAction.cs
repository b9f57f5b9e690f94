/*
 * Opens the king scene, fetching and caching a list of enemy kings first if it is not cached yet.
 * On execute, if the application variables already hold "RandEnemyKings", it goes straight to the
 * level check. Otherwise it posts a kingdom matching request and shows the waiting indicator. The
 * response handler sorts the returned kingdoms, caches them with the VIP list, and runs the same
 * level check. That check pushes either a switch to "KingScene" or a common error event.
 */
using UnityEngine;
using System.Collections.Generic;

using FennoDex.Util;
using FennoDex.Event;

using com.model.bean.game.spec;
using com.model.thrift.game;


public class OpenCarriageAction : FennoDex.Action.FrameAction
{

	public GameObject root;
	
	public override void execute (FennoDex.Event.IEvent e)
	{

		// The cache key is written only by the response handler, and only when the reply has enemy
		// kings, so after one successful fetch later executions skip the network.
		if(FennoDex.Application.FennoDexApplication.Instance.Variables.ContainsKey("RandEnemyKings"))
		{
			enterKingScene();
		}else{
			randEnemyKings();
		}
		
	}
	
	private void enterKingScene()
	{
		com.model.thrift.game.DPlayerProfile player = FennoDex.Application.FennoDexApplication.Instance.Variables["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;
		com.model.thrift.global.DGlobalProfile global = FennoDex.Application.FennoDexApplication.Instance.Variables["DGlobalProfile"] as com.model.thrift.global.DGlobalProfile;
		// The level must be strictly greater than KingTable. With KingTable 10, level 10 gets the
		// error message and level 11 switches scene.
		if(player.Level > global.KingTable){
			FennoDex.Event.GameEvent enterKingScene =  LuaUtil.createGameEvent("Game.SwitchScene");
			enterKingScene.Param.Add("sceneName", "KingScene");
			EventManager.Instance.pushEvent(enterKingScene,FennoDex.Application.FennoDexApplication.Instance.gameObject);
		}else{
			FennoDex.Event.GameEvent enterKingScene =  LuaUtil.createGameEvent(FrameworkEventType.COMMON_ERROR);
			enterKingScene.Param.Add("message","ui.building.carriage.error");
			EventManager.Instance.pushEvent(enterKingScene,FennoDex.Application.FennoDexApplication.Instance.gameObject);
		}
	}
	
	private void randEnemyKings()
	{
		com.model.thrift.game.DKingdom kings = FennoDex.Application.FennoDexApplication.Instance.Variables["DKingdom"] as com.model.thrift.game.DKingdom;
		
		FennoDex.Network.Http.Request.HttpRequest request = 
			FennoDex.Network.Http.Request.HttpRequest.createInstance(typeof(com.message.thrift.city.MKingdomOperation));
		// The handler is attached before posting so the reply is routed back to this action.
		request.HandleMessage = handleHttpMessage;
		
		
		com.message.thrift.city.MKingdomOperation postdata = request.RequestData as com.message.thrift.city.MKingdomOperation;
		postdata.OpType = com.message.thrift.city.MKingdomOperationConstants.COMPETITION_MATCHING;
		// 查询敌人 类型 1复仇 2查询对手查询对手必备
		postdata.MatchingType = "2";
		
		FennoDex.Network.Http.HttpTransport.Instance.post(request);
		FennoDex.UI.UIManager.waiting.show();
	}
	
	
	private void handleHttpMessage(FennoDex.Network.Http.Request.IRequest req)
	{
		object data = FennoDex.Util.MessageUtil.getResponseData(req);
		
		com.message.thrift.city.MKingdomOperation response = data as com.message.thrift.city.MKingdomOperation;
		
		// When the reply has no enemy kings nothing is cached, so the next execute requests again.
		// The level check below still runs either way.
		if( response.ResEnemyKings != null ){
			List<com.model.thrift.game.DKingdom> arr = response.ResEnemyKings;
			// Sorts in place, weakest first by KingFighting, before the same list object is stored
			// in the variables.
			arr.Sort(ListCompare);
			LuaUtil.setValueWithStringKeyToDictionary(FennoDex.Application.FennoDexApplication.Instance.Variables,"RandEnemyKings",arr);
			LuaUtil.setValueWithStringKeyToDictionary(FennoDex.Application.FennoDexApplication.Instance.Variables,"RandEnemyVips",response.ResVipLvList);
		}
		enterKingScene();
		K0Util.instance.checkMessageExtension(response);
		
		
		
		FennoDex.UI.UIManager.waiting.hide();
	}
	
	/// <summary>
	/// Ascending comparer on KingFighting. With left 500 and right 300 it returns 1, so 300 sorts
	/// first. Equal values return 0, and List.Sort does not keep their original order.
	/// </summary>
	protected int ListCompare(DKingdom left, DKingdom right)
	{
		if( left.KingFighting > right.KingFighting )
		{
			return 1;
		}
		else if( left.KingFighting < right.KingFighting )
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}
	
}
