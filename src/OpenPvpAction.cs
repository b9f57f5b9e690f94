/*
 * Fetches random arena opponents, caches them and switches to "PvpScene". execute posts the
 * request, shows the waiting indicator and finishes at once. The handler then runs through the
 * HandleMessage delegate after the action has ended. It merges ReArenaList into TenArenaList,
 * sorts by rank and stores the list and the player's own arena entry. It then pushes the scene
 * switch and hides the waiting indicator.
 */
using UnityEngine;

using FennoDex.Util;
using FennoDex.Event;

using com.model.bean.game.spec;
using com.model.thrift.game;


public class OpenPvpAction : FennoDex.Action.FrameAction
{
	
	public override void execute (FennoDex.Event.IEvent e)
	{
		base.execute (e);
		
		FennoDex.Network.Http.Request.HttpRequest request = 
			FennoDex.Network.Http.Request.HttpRequest.createInstance(typeof(com.message.thrift.city.MArenaOperation));
		request.HandleMessage = handleHttpMessage;
		
		
		com.message.thrift.city.MArenaOperation postdata = request.RequestData as com.message.thrift.city.MArenaOperation;
		postdata.OpType = com.message.thrift.city.MArenaOperationConstants.RANDOM_ENEMY;
		
		FennoDex.Network.Http.HttpTransport.Instance.post(request);
		FennoDex.UI.UIManager.waiting.show();
		
		// The action ends here, before the reply arrives.
		finish();
	}
	
	private void handleHttpMessage(FennoDex.Network.Http.Request.IRequest req)
	{
		object data = FennoDex.Util.MessageUtil.getResponseData(req);
		
		com.message.thrift.city.MArenaOperation response = data as com.message.thrift.city.MArenaOperation;
		
		//应该要按数据排序
		if( response.ReArenaList != null ){
			
			// Every entry is appended to TenArenaList, so the cached list holds both lists'
			// entries.
			foreach(DArena da in response.ReArenaList)
			{
				response.TenArenaList.Add(da);
			}
			response.TenArenaList.Sort(comPare);
			LuaUtil.setValueWithKeyToDictionary<string>(FennoDex.Application.FennoDexApplication.Instance.Variables,"RandEnemyList",response.TenArenaList);
			LuaUtil.setValueWithKeyToDictionary<string>(FennoDex.Application.FennoDexApplication.Instance.Variables,"selfArena",response.ReArena);
		}
		
		// The scene switch is pushed whether or not ReArenaList was present.
		FennoDex.Event.GameEvent enterKingScene =  LuaUtil.createGameEvent("Game.SwitchScene");
		enterKingScene.Param.Add("sceneName", "PvpScene");
		EventManager.Instance.pushEvent(enterKingScene,FennoDex.Application.FennoDexApplication.Instance.gameObject);

		K0Util.instance.checkMessageExtension(response);
		
		FennoDex.UI.UIManager.waiting.hide();
	}
	/// <summary>
	/// Descending comparer on Ranking_K. With 5 and 3 it returns −1, so 5 sorts first.
	/// </summary>
	private int comPare(DArena left, DArena right)
	{
		if(left.Ranking_K > right.Ranking_K){
			return -1;
		}else if(left.Ranking_K < right.Ranking_K){
			return 1;
		}else{
			return 0;
		}
	}
}
