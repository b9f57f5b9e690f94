/*
 * Handles a click on a task icon by sending a task operation to the server and then applying the
 * reply to cached player data and the main UI. onClick reads the task from the icon's
 * UITaskIconController and picks accept, update or collect from the task state. It records the
 * player's current level and posts the request behind a waiting indicator. handleHttpMessage reads
 * taskIconCtrl, mainCtrl and preLevel, so it relies on onClick having set them first. It refreshes
 * the item lists, profile, task count and resources, plays the award collection and hides the
 * indicator.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Cache;
using com.model.thrift.game;
using com.message.thrift.global;
using com.model.bean.game.spec;
using Thrift.Protocol;
using Thrift.Transport;
using ICSharpCode.SharpZipLib.Zip;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.message.thrift.city;
using LitJson;
using com.jalledex.kings.ui;

public class CompleteTask : UIDelegate
{
	public GameObject uiRoot;
	private UITaskIconController taskIconCtrl;
	private UIMainController mainCtrl;
	/// <summary>
	/// Player level taken before the request; the reply's level is compared against it to decide
	/// whether to show the level-up panel.
	/// </summary>
	private int preLevel;
	public void onClick(GameObject obj) 
	{
		taskIconCtrl = uiRoot.GetComponent<UITaskIconController>();
		//主城界面
		GameObject homeObject = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController home = homeObject.GetComponent<HomeController>();
		mainCtrl = home.mainUIObject.GetComponent<UIMainController>();

		DCity city = FennoDexApplication.Instance.Variables["DCity"]  as DCity;
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"]  as DPlayerProfile;
		preLevel = playerProfile.Level;
		DTask taskData = taskIconCtrl.taskData;
		
		
		HttpRequest request = HttpRequest.createInstance(typeof(MTaskOperation));
		request.HandleMessage = new RequestCallback(handleHttpMessage);
		MTaskOperation content = (request.RequestData as MTaskOperation);
		// State 1 sends ACCEPT, state 2 sends UPDATE and COMPELETED sends COLLECT; any other state
		// leaves OpType at whatever the new request holds.
		if(taskData.State == 1)
		{
			content.OpType = MTaskOperationConstants.ACCEPT;
		}
		else if(taskData.State == 2)
		{
			content.OpType = MTaskOperationConstants.UPDATE;
		}
		else if(taskData.State == (int)TaskState.COMPELETED)
		{
			content.OpType = MTaskOperationConstants.COLLECT;
		}
		
		content.CityId = city.Id_I;
		content.TaskId = taskData.Id_I;
		DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		content.BagId = bag.Id_I;
		
		// The waiting indicator shown here is hidden only at the end of handleHttpMessage.
		HttpTransport.Instance.post(request);
		UIManager.waiting.show();
	}
	private void handleHttpMessage(IRequest req)
	{
		
		MTaskOperation serResp = MessageUtil.getResponseData(req) as MTaskOperation;
		// The state is read again when the reply arrives, so the seven cached item lists are
		// replaced from Award only when the task is still marked completed.
		if(taskIconCtrl.taskData.State == (int)TaskState.COMPELETED)
		{
			//更新英雄列表
			K0Util.instance.updatePlayerDataList("HeroBagList",serResp.Award.BagHeroList);
			//英雄碎片列表
			K0Util.instance.updatePlayerDataList("HeroChipList",serResp.Award.HeroChipList);
			//装备列表
			K0Util.instance.updatePlayerDataList("EquipList",serResp.Award.EquipList);
			//装备碎片列表
			K0Util.instance.updatePlayerDataList("EquipChipList",serResp.Award.EquipChipList);
			//宝石列表
			K0Util.instance.updatePlayerDataList("GemList",serResp.Award.GemList);
			//药水列表
			K0Util.instance.updatePlayerDataList("MedicaList",serResp.Award.MedicaList);
			//道具列表
			K0Util.instance.updatePlayerDataList("PropList",serResp.Award.PropList);
		}

		//完成任务返回数据为任务领取状态
		if(serResp.Award != null)
		{
			// When Award is present, profile and bag data come from inside it; otherwise the
			// top-level PlayerProfile of the reply is used.
			if(serResp.Award.PlayerProfile != null)
			{
				K0Util.instance.updatePlayerData(serResp.Award.PlayerProfile);
				mainCtrl.updateTaskCount(serResp.Award.PlayerProfile);
				// Example: preLevel 5 and a returned level of 6 calls setUIKingdomLevelUp(5); an
				// unchanged level shows nothing.
				if(serResp.Award.PlayerProfile.Level > preLevel)
				{
					UIMainController.Instance.setUIKingdomLevelUp(preLevel);
				}
			}
			if(serResp.Award.BagProfile != null)
			{
				K0Util.instance.updatePlayerData(serResp.Award.BagProfile);
			}
			
		}
		else
		{
			K0Util.instance.updatePlayerData(serResp.PlayerProfile);
			mainCtrl.updateTaskCount(serResp.PlayerProfile);
			if(serResp.PlayerProfile.Level > preLevel)
			{
				UIMainController.Instance.setUIKingdomLevelUp(preLevel);
			}
			
		}
		//刷新界面上的元宝 铜宝
		mainCtrl.SetGoldAndDiamondAndFriend();
		mainCtrl.updateRes();
		K0Util.instance.checkMessageExtension(serResp);
		//领取奖励
		LuaUtil.collectAward(taskIconCtrl.taskInfo.AwardList,1);
		
		// Pairs with the waiting.show() in onClick.
		UIManager.waiting.hide();
	}
}
