/*
 * Composes an equipment from its chips. onClick posts an EQUIP_CHIP MChipOperation only when the
 * player's gold covers the equipment spec's gold ComposePrice. When the chip count also meets
 * NeedNum, it pops the UIEquipChipSuccess view on the current scene's root right away, without
 * waiting for the reply. handleHttpMessage stores the new equipment and removes the chip record
 * when its count reaches zero, or updates it otherwise. It then refreshes the profile and top-bar
 * values and hides the waiting indicator.
 */
using UnityEngine;
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Delegate;
using FennoDex.UI;

public class ComposeChipDelegate : UIDelegate {
	public GameObject rootCtrl;
	private DCity cityData;
	public void onClick(GameObject obj)
	{
		UIEquipChipSyntheticController ctrl = rootCtrl.GetComponent<UIEquipChipSyntheticController>();
		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeController = homeRoot.GetComponent<HomeController>();
		//获取装备合成书的数据
		IEquip spec = FennoDexApplication.getSpecItem<IEquip>(ctrl.chipData.RefId);
		//获取市城数据
		cityData = FennoDexApplication.Instance.Variables["DCity"] as DCity;
		//获取玩家数据
		var pData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		// The gold check uses the difference, so equal amounts pass. For example, 500 gold against
		// a price of 500 leaves 0 and the request is sent; with less gold the click does nothing
		// at all.
		if((pData.CurRes[(int)ResourceType.GOLD]-spec.ComposePrice[(int)ResourceType.GOLD])>=0)
		{
			var req = HttpRequest.createInstance(typeof(MChipOperation));
			req.HandleMessage=new RequestCallback(handleHttpMessage);
			MChipOperation _requestData = req.RequestData as MChipOperation;
			_requestData.Id = ctrl.chipData.Id_I;
			_requestData.OpType=MChipOperationConstants.EQUIP_CHIP;
			var bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
			_requestData.BagId=bag.Id_I;
			// The city id comes from the HomeController's data, not from the cityData read above.
			_requestData.CityId = homeController.data.Id_I;
			HttpTransport.Instance.post(req);
			UIManager.waiting.show();
			//出现这个界面的唯一情况是 碎片够
			if(ctrl.chipData.ChipNum>=spec.NeedNum)
			{
				string ui = FennoDexApplication.Instance.Variables["current_scene"] as string;
				// The root object is found by adding Root to the current scene name; for example,
				// Home gives HomeRoot.
				GameObject uiRoot = FennoDexApplication.Instance.Variables[ui + "Root"] as GameObject;	
				GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
				e.Param.Add("uiName", "UIEquipChipSuccess");
				e.Param.Add("bundleName", "Global");
				e.Param.Add("param",spec);
				EventManager.Instance.pushEvent(e,uiRoot);
			}

		}
	}
	
	private void handleHttpMessage(IRequest req) 
	{
		MChipOperation resp = MessageUtil.getResponseData(req) as MChipOperation;
		DChip chipData = resp.ResChip;
		DEquip equipData = resp.ResEquip;
		DCity city = resp.ResCity;
		K0Util.instance.updatePlayerData("EquipList",equipData);

		UIEquipChipSyntheticController ctrl = rootCtrl.GetComponent<UIEquipChipSyntheticController>();
		//根据碎片数量是否为0来判断是否删除
		if (chipData.ChipNum == 0) 
		{
			// A chip record whose count drops to zero is removed from EquipChipList. Otherwise the
			// record is written back with its new count.
			K0Util.instance.removePlayerData("EquipChipList",chipData);	
		}
		else
		{
			K0Util.instance.updatePlayerData("EquipChipList",chipData);
		}
		
		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeController = homeRoot.GetComponent<HomeController>();
		UIMainController ctrl1 = homeController.mainUIObject.GetComponent<UIMainController>();
				
		if(resp.ResPlayerProfile != null)
		{
			K0Util.instance.updatePlayerData(resp.ResPlayerProfile);
			ctrl1.updateRes();
		}
		//更新顶层数据
		ctrl1.SetGoldAndDiamondAndFriend();
		// 人物属性更新发生变化
		K0Util.instance.checkMessageExtension(resp);
		UIManager.waiting.hide();
	}
}
