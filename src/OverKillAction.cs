/*
 * Confirmation dialog for the SHUN_SHA dungeon operation. execute reads the dungeon controller,
 * takes the HomeController from uiRoot and shows the prompt. onConfirm posts the city and dungeon
 * ids with UseDiamond set to true, then closes and finishes before the reply. The handler stores
 * whichever of city and dungeon came back and refreshes the matching views. In the dungeon case it
 * also updates the coin label.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Action;
using LitJson;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;

using com.model.bean.game.spec;
using com.model.thrift.game;
using com.message.thrift.city;

public class OverKillAction : ConfirmAction
{
	public GameObject uiRoot;
	
	private HomeController homeCtrl;
	private DungeonController dungeonCtrl;
	
	public override void execute (FennoDex.Event.IEvent e)
	{
		base.execute (e);
		
		dungeonCtrl = e.Param["dungeonCtrl"] as DungeonController;
		// The event must hold a bool under "useDiamond"; a missing key or a non-bool value throws
		// here.
		bool useDiamond = (bool)e.Param["useDiamond"];
		
		homeCtrl = uiRoot.GetComponent<HomeController>();
		JsonData strJson = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		show( JsonUtil.getString(strJson, "ui.dungeon.OverKill") );
	}
	
	protected override void onConfirm ()
	{
		FennoDex.Network.Http.Request.HttpRequest request = 
			FennoDex.Network.Http.Request.HttpRequest.createInstance(typeof(com.message.thrift.city.MDungeonOperation));
		request.HandleMessage = handleHttpMessage;
		
		
		com.message.thrift.city.MDungeonOperation postdata = request.RequestData as com.message.thrift.city.MDungeonOperation;
		postdata.OpType = com.message.thrift.city.MDungeonOperationConstants.SHUN_SHA;
		
		postdata.CityId = homeCtrl.data.Id_I;
		string dungeonId = dungeonCtrl.data.Id_I;
		postdata.DungeonId = dungeonId;
		postdata.UseDiamond = true;
		
		FennoDex.Network.Http.HttpTransport.Instance.post(request);
		UIManager.waiting.show();
		
		
		hide(true);
		// The action ends before the reply; handleHttpMessage runs later through the request's
		// delegate.
		finish();
	}
	
	protected override void onCancel ()
	{
		hide(true);
		finish();
	}
	
	private void handleHttpMessage(FennoDex.Network.Http.Request.IRequest req)
	{
		object data = FennoDex.Util.MessageUtil.getResponseData(req);
		
		MDungeonOperation response = data as MDungeonOperation;
		
		com.model.thrift.game.DCity city = response.ResCity;
		if( city != null )
		{
			city = K0Util.instance.updatePlayerData(city) as DCity;
			homeCtrl.setData(city);
		}
		
		com.model.thrift.game.DDungeon dungenon = response.ResDungeon;
		if(dungenon != null)
		{
			// The dungeon is merged into "DungeonList", and its Layer then indexes underTable, so
			// Layer must be a valid index there.
			dungenon = K0Util.instance.updatePlayerData("DungeonList",dungenon) as DDungeon;
			
			
			UIMainController mainUI = homeCtrl.mainUIObject.GetComponent<UIMainController>();
			// The coin label is updated only when a dungeon came back, using ResPlayerProfile from
			// the same reply.
			mainUI.updateCoinLabel(response.ResPlayerProfile);
			
			homeCtrl.underTable[dungenon.Layer].setData(dungenon);
		}
		K0Util.instance.checkMessageExtension(response);
		UIManager.waiting.hide();
	}
}
