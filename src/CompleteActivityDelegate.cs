/*
 * Collects the reward of a finished activity task. onClick finds the task on whichever item
 * controller taskItem carries and remembers the player level before the request. It posts a
 * COLLECT MTaskOperation only when the task state is COMPELETED; otherwise it shows an error and
 * sends nothing. handleHttpMessage applies the award lists and profiles, shows the kingdom
 * level-up when the level rose past preLevel, marks the item received, refreshes the activity mark
 * icon and plays the award animation. The fields are set in onClick and read in the handler, so
 * each reply is read against the last click.
 */
using UnityEngine;
using com.message.thrift.@global;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;

public class CompleteActivityDelegate : UIDelegate {

	public GameObject taskItem;
	/// <summary>
	/// Either controller may be absent from taskItem. Each one that is present receives the
	/// returned task and setReceived in the handler.
	/// </summary>
	private UIActivityVerticaltemControllercs taskVertical;
	private UIActivityHorizontalItemControllercs taskHortical;

	private UIMainController mainCtrl;

	/// <summary>
	/// Player level at click time. The handler compares it with the level in the reply to decide
	/// whether to show the level-up.
	/// </summary>
	private int preLevel;

	public void onClick(GameObject obj)
	{
		taskVertical=taskItem.GetComponent<UIActivityVerticaltemControllercs>();
		taskHortical=taskItem.GetComponent<UIActivityHorizontalItemControllercs>();
		GameObject homeRoot=FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeController=homeRoot.GetComponent<HomeController>();
		mainCtrl=homeController.mainUIObject.GetComponent<UIMainController>();
		var city=FennoDexApplication.Instance.Variables["DCity"] as DCity;
		var pData=FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		preLevel=pData.Level;
		DTask taskData=null;
		if (taskVertical!=null) 
		{
			taskData=taskVertical.taskData;
		}
		// If both controllers are present, the horizontal one's task wins because it is read last.
		if (taskHortical!=null) 
		{
			taskData=taskHortical.taskData;
		}
		
		var req=HttpRequest.createInstance(typeof(MTaskOperation));
		req.HandleMessage= new RequestCallback(handleHttpMessage);
		MTaskOperation _requestData = req.RequestData as MTaskOperation;

		// Only a completed task can be collected. Any other state stops here after the error
		// dialog, before any request is posted.
		if(taskData.State == (int)TaskState.COMPELETED)
		{
			_requestData.OpType=MTaskOperationConstants.COLLECT;
		}
		else
		{
			//错误 任务未完成
			UIManager.Instance.popErrorDlg("ui.error.coollect.task");
			return;
		}
		_requestData.CityId=city.Id_I;
		_requestData.TaskId=taskData.Id_I;
		DBag bag=FennoDexApplication.Instance.Variables["DBag"] as DBag;
		_requestData.BagId=bag.Id_I;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}

	private void handleHttpMessage(IRequest req) 
	{
		MTaskOperation resp = MessageUtil.getResponseData(req) as MTaskOperation;

		DTask taskData=resp.Task;
		// The award lists are applied only when the returned task has reached AWARDED.
		if(taskData.State == (int)TaskState.AWARDED)
		{
			//领取奖励成功
			K0Util.instance.updatePlayerDataList("HeroBagList",resp.Award.BagHeroList);
			K0Util.instance.updatePlayerDataList("HeroChipList",resp.Award.HeroChipList);
			K0Util.instance.updatePlayerDataList("EquipList",resp.Award.EquipList);
			K0Util.instance.updatePlayerDataList("EquipChipList",resp.Award.EquipChipList);
			K0Util.instance.updatePlayerDataList("GemList",resp.Award.GemList);
			K0Util.instance.updatePlayerDataList("MedicaList",resp.Award.MedicaList);	
			K0Util.instance.updatePlayerDataList("PropList",resp.Award.PropList);
		}
		if (resp.Award!=null) 
		{
			if(resp.Award.PlayerProfile!=null)
			{
				K0Util.instance.updatePlayerData(resp.Award.PlayerProfile);
				mainCtrl.updateTaskCount(resp.Award.PlayerProfile);
				if (resp.Award.PlayerProfile.Level>preLevel) 
				{
					// The level-up view gets the old level; for example, preLevel 7 and a reply at
					// level 8 pass 7.
					UIMainController.Instance.setUIKingdomLevelUp(preLevel);
				}
			}
			if(resp.Award.BagProfile!=null)
			{
				K0Util.instance.updatePlayerData(resp.Award.BagProfile);
			}
		}
		else
		{
			// When the reply has no Award block, the top-level PlayerProfile drives the task count
			// and the level-up check instead.
			K0Util.instance.updatePlayerData(resp.PlayerProfile);
			mainCtrl.updateTaskCount(resp.PlayerProfile);
			if (resp.PlayerProfile.Level>preLevel) 
			{
				UIMainController.Instance.setUIKingdomLevelUp(preLevel);
			}
		}
		if (resp.PlayerProfile!=null) 
		{
			K0Util.instance.updatePlayerData(resp.PlayerProfile);
			mainCtrl.updateTaskCount(resp.PlayerProfile);
		}
		mainCtrl.SetGoldAndDiamondAndFriend();
		mainCtrl.updateRes();
		// The award animation uses the task spec's AwardList, looked up by the returned task's
		// RefId.
		ITask taskSpec=FennoDexApplication.getSpecItem<ITask>(taskData.RefId);

		if(taskVertical!=null)
		{
			taskVertical.taskData=taskData;
			taskVertical.setReceived();
		}
		if(taskHortical!=null)
		{
			taskHortical.taskData=taskData;
			taskHortical.setReceived();
		}
		// activyCtrl must be registered in Variables as a UIActivityController for the mark icon
		// to refresh.
		UIActivityController ctrl=FennoDexApplication.Instance.Variables["activyCtrl"] as UIActivityController;
		ctrl.updateMarkIcon();
		//领取成功 返回奖励

		//播放动画
		LuaUtil.collectAward(taskSpec.AwardList,1);
		
		// 检查属性是否发生变化
		K0Util.instance.checkMessageExtension(resp);
		UIManager.waiting.hide();
	}
}
