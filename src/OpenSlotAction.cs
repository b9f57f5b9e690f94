/*
 * Confirmation dialog for buying another building slot. execute prices the slot by the current
 * building count and shows the price text. If no price spec exists for that count, it finishes
 * without a dialog. onConfirm compares the gold shown in the main UI with the price. When gold is
 * short it cancels and pushes "Game.BuyField". Otherwise it posts OPEN_SLOT and closes. The reply
 * handler stores the new city and profile and refreshes the city view.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.UI;
using LitJson;

using com.model.bean.game.spec;
using com.model.thrift.game;
using com.message.thrift.city;

public class OpenSlotAction : FennoDex.Action.ConfirmAction
{
	
	private HomeController cityCtrl;
	private JsonData str;
	private BuildingController buildingCtrl;
	private string goldNum;
	
	
	public override void execute (FennoDex.Event.IEvent e)
	{
		base.execute (e);
		
		JsonData strJson = FennoDexApplication.Instance.Config["string"] as JsonData;
		object value = null;
		
		// cityCtrl is a field, so if the event lacks "cityCtrl" the controller from an earlier
		// execute is used, or null on the first run.
		if(e.Param.TryGetValue("cityCtrl", out value))
		{
			cityCtrl = (HomeController)value;
		}
		
		if(FennoDexApplication.Instance.Config.TryGetValue("string", out value))
		{
			strJson = (JsonData)value;
		}
		
		buildingCtrl = e.Param["buildingCtrl"] as BuildingController;
		
		int num = cityCtrl.data.BuildingList.Count;
		// The spec key is the building count as a string: with 3 buildings it looks up "3", and
		// the price is the first Price element.
		ISlotPrice item = FennoDexApplication.getSpecItem<ISlotPrice>(num.ToString());

		if(item != null)
		{
			goldNum = item.Price[0].ToString();
		}
		else
		{
			// No price entry for this building count, so there is no slot to offer.
			finish();
			return;
		}
		
		string info = JsonUtil.getString(strJson, "ui.building.slot.price");
		show(info + goldNum);
	}
	
	protected override void onConfirm ()
	{
		// Gold is read by parsing the label text, and int.Parse throws if either text is not an
		// integer. Label "80" against price "100" goes to the buy screen.
		if ( int.Parse(UIMainController.Instance.goldLabel.text) < int.Parse(goldNum) )
		{
			// Cancelling first hides the dialog, clears the building text and finishes before the
			// buy event is pushed.
			onCancel();
			//这里弹出检查购买金币界面
			GameEvent enterKingScene =  LuaUtil.createGameEvent("Game.BuyField");
			EventManager.Instance.pushEventAndExcute(enterKingScene,buildingCtrl.gameObject);
			return;
		}
		
		FennoDex.Network.Http.Request.HttpRequest request = 
			FennoDex.Network.Http.Request.HttpRequest.createInstance(typeof(MCityOperation));
		request.HandleMessage = handleHttpMessage;

		MCityOperation postdata = request.RequestData as MCityOperation;
		postdata.OpType = MCityOperationConstants.OPEN_SLOT;
		postdata.Id = cityCtrl.data.Id_I;
	
		HttpTransport.Instance.post(request);
		UIManager.waiting.show();
		
		// The action finishes before the reply, and the handler still runs through its delegate.
		hide(true);
		finish();
	}
	
	protected override void onCancel ()
	{
		//整个界面文体，置为初始状态

		hide(true);
		buildingCtrl.textMesh.text = string.Empty;
		finish();
	}
	
		
		private void handleHttpMessage(FennoDex.Network.Http.Request.IRequest req){
			object data = FennoDex.Util.MessageUtil.getResponseData(req);			
			
			MCityOperation response = data as MCityOperation;
			//接受到数据包认为开格子成功打开
		DCity city = (DCity)K0Util.instance.updatePlayerData(response.ResCity);
			
			if(response.PlayerProfile != null)
			{
				K0Util.instance.updatePlayerData(response.PlayerProfile);
				// The resource display is refreshed only when the reply carries a profile.
				cityCtrl.mainUIObject.GetComponent<UIMainController>().updateRes();
			}
		
			cityCtrl.setData(city);
			cityCtrl.buildMark.refresh();
			K0Util.instance.checkMessageExtension(response);
			UIManager.waiting.hide();
	}
	
}
