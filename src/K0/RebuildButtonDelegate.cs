/*
 * Builds a new building, or rebuilds a selected one, after the player pays its price. onClick
 * reads the build info from the UICreateBuildingController on rootCtrl and checks funds. It posts
 * an MBuildingOperation of type REBUILD when "SelectedBuilding" is in Variables and CREATE
 * otherwise, and records which one in isRebuild. The reply handler uses isRebuild to either update
 * or create the building on the HomeController. It then refreshes city, heroes, props and
 * resources, logs a statistics event and closes all UI. When funds fall short, a "Game.BuyField"
 * event is raised instead of a request.
 */
using System.Collections.Generic;
using System;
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
using com.model.thrift.@global;
using com.model.bean.game.spec;


using K0.Native;
namespace K0{
/// <summary>
/// 建造的脚本
/// </summary>
public class RebuildButtonDelegate:UIDelegate
{
	

	
	

	public GameObject rootCtrl;
	
	private DCity cityData;
	
	/// <summary>
	/// Set in onClick and read by the reply handler to choose between update and create. A second
	/// click before the reply arrives overwrites it.
	/// </summary>
	private bool isRebuild;

	GameObject root;

	public void onClick(GameObject obj) {
		
		DPlayerProfile playerData=FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		DGlobalProfile globalData=FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;
		UICreateBuildingController createBuildingCtrl=rootCtrl.GetComponent<UICreateBuildingController>();
		//金币建造按钮
		cityData=FennoDexApplication.Instance.Variables ["DCity"] as DCity;
		
		HttpRequest RQ = HttpRequest.createInstance(typeof (MBuildingOperation));
		RQ.HandleMessage = new RequestCallback (handleHttpMessage);
		var operation = RQ.RequestData as MBuildingOperation;
		
		//扣钱逻辑
		object building = null;
		// The loop leaves index at the last non-zero price slot, so only that one resource is
		// checked. Example: BuildPrice {0, 200, 0, 50} gives index 3, and CurRes[3] is compared
		// with 50 only.
		int index=0;
		// With no buildInfo the click does nothing: no request and no dialog.
		if(createBuildingCtrl.buildInfo!=null){
			for(int i=0;i<createBuildingCtrl.buildInfo.BuildPrice.Length;i++){
				if(createBuildingCtrl.buildInfo.BuildPrice[i]!=0){
					index=i;
				}
			}
			
			if(playerData.CurRes[index]-createBuildingCtrl.buildInfo.BuildPrice[index]>=0){//成功
			
				if(FennoDexApplication.Instance.Variables.TryGetValue ("SelectedBuilding", out building))
				{
						createBuildingCtrl.reBuildButton.gameObject.GetComponent<UIButton>().isEnabled =true;
						DBuilding info = (DBuilding)building;
					 isRebuild=true;
					string refId=createBuildingCtrl.objClick.name;
					operation.BuildingRefId=refId;
					operation.OpType=MBuildingOperationConstants.REBUILD;
					operation.CityId=cityData.Id_I;
					string id=info.Id_I;
					operation.BuildingId=id;

				}else{
					List<DBuilding> buildingList=FennoDexApplication.Instance.Variables ["BuildingList"] as List<DBuilding>;
					
					// Creation is refused once the list already holds BuildingLimit entries. For
					// example, a limit of 10 with 10 buildings shows "ui.building.ismax" and
					// returns without posting.
					if(buildingList.Count<globalData.BuildingLimit)//建筑物不允许超限
					{
						createBuildingCtrl.buildButton.gameObject.GetComponent<UIButton>().isEnabled =true;
						string refId=createBuildingCtrl.objClick.name;
						operation.BuildingRefId=refId;
						isRebuild=false;
						operation.OpType=MBuildingOperationConstants.CREATE;
						operation.CityId=cityData.Id_I;
					}else{
						UIManager.Instance.popErrorDlg ("ui.building.ismax");
						return;
					}
					
					
				}
				
				UIManager.waiting.show ();
				HttpTransport.Instance.post (RQ);	
				
				
			}else{//跳转到获取资源界面
				GameEvent fieldEvet = LuaUtil.createGameEvent ("Game.BuyField");	
				EventManager.Instance.pushEventAndExcute (fieldEvet,rootCtrl);
			}
			
		}

		
		
	}
	
	

	
	private void handleHttpMessage(IRequest req)
	{
		var resp = MessageUtil.getResponseData (req) as MBuildingOperation;

		DBuilding building= resp.ResBuilding;

		DCity city = resp.ResCity;

		root = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
		
		HomeController homeCtrl = root.GetComponent<HomeController>();
		
		// The values returned by updatePlayerData are cast and used below to update the home view
		// and its city data.
		DBuilding buildingData=(DBuilding)K0Util.instance.updatePlayerData("BuildingList",building);
		DCity cityData=(DCity)K0Util.instance.updatePlayerData(city);
		
		//更新英雄列表(自动回家动作)
		List<DHero> heroList=resp.HeroBagList;
		if(heroList!=null){
			K0Util.instance.updatePlayerDataList("HeroList",heroList);
		}
		
		//如果重建成功
		if(this.isRebuild){
			homeCtrl.updateBuilding(buildingData);
			//设置为绿色
			homeCtrl.adjustBuilding(0);
			
			//消耗resp里传回来的道具
			if(resp.ResPropList!=null){
				K0Util.instance.updatePlayerDataList("PropList",resp.ResPropList);
			}
			//如果重建还会消耗道具
			if(resp.ResRemovePropList!=null){
				// Props listed for removal are taken out of "PropList" one by one, after the
				// returned prop list has been applied.
				for(int i=0;i<resp.ResRemovePropList.Count;i++){
					K0Util.instance.removePlayerData("PropList",resp.ResRemovePropList[i]);
				}
			}
			

			
		}else{
			//创建建筑物
			homeCtrl.createBuilding(buildingData);
			//设置为绿色
			homeCtrl.adjustBuilding(0);

			
		}
		
		homeCtrl.setData (cityData);
		//检查全局广播
		K0Util.instance.checkMessageExtension(resp);
		
		// The statistics event is sent for both create and rebuild, keyed by the returned
		// building's RefId.
		Dictionary<string, object> Param=new Dictionary<string, object>();
		Param.Add("buildId",building.RefId);
		GameDataStatistics.onEvent(GameDataStatistics.EVENTID_CREATE_BUILDING,Param);
		
		HomeController uiHomeCtrl = root.GetComponent<HomeController>();
		UIMainController mainCtrl=uiHomeCtrl.mainUIObject.GetComponent<UIMainController>();
		
		//主界面数值
		mainCtrl.SetGoldAndDiamondAndFriend();
		
		//刷新资源
		DPlayerProfile player = resp.ResPlayerProfile;
		// Resources are re-read and the main UI's resource display is refreshed only when the
		// reply includes a player profile.
		if(player!=null){
			K0Util.instance.updatePlayerData (player); 
			mainCtrl.updateRes();
		}


		//关闭所有界面
		UIManager.Instance.popAllUI();
		UIManager.waiting.hide ();
		
		
	}
}
}
