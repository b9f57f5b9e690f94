/*
 * Starts placing the hero shown in hero info into a home building. It gives every building the
 * hero as its selection data and marks the shop, hotel and build marker. It then sorts the shared
 * BuildingList by Position and picks the first building with a free slot. The camera centres on
 * that building, and all UI is replaced by a UIHeroGoHome panel, which is stored in Variables.
 */
using System;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using System.Collections.Generic ;
using com.model.thrift.game;

public class SetBuildingDelegate : UIDelegate {
	public GameObject uiroot = null;
	private int buildingPos = 0 ;
	
	public void onClick(GameObject obj) {
		
		UIHeroInfoController ctrl = uiroot.GetComponent<UIHeroInfoController>();
		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		
		
		HomeController cityController = homeRoot.GetComponent<HomeController>();
		List<DBuilding> buildingList = FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;
		
		
		// buildingTable is indexed by Position, so every listed building's position must have an
		// entry.
		for(int i = 0; i < buildingList.Count; i++)
		{
			DBuilding building = buildingList[i];
			int position = building.Position;
			cityController.buildingTable[position].selectHeroData = ctrl.HeroData;
		}
		
		cityController.isClick(true);
		cityController.shop.GetComponent<BuildingController>().mark=true;
		
		if(cityController.buildMark != null){
			cityController.buildMark.mark = true;
		}
		cityController.hotel.GetComponent<BuildingController>().mark=true;
		
		// Bubble sort in place on the list held in Variables, ascending by Position; for example,
		// positions [3,1,2] become [1,2,3].
		for(int i = 0; i < buildingList.Count; i++)
		{
			
			for(int j = buildingList.Count - 1; j > i; j--)
			{
				if(buildingList[j].Position < buildingList[j - 1].Position)
				{
					DBuilding td = buildingList[j - 1];
					buildingList[j - 1] = buildingList[j];
					buildingList[j] = td;
				}
			}
		}
		
		
		
		for(int i = 0; i < buildingList.Count; i++)
		{
			DBuilding building = buildingList[i];
			List<int> openList = building.OpenList;
			Dictionary<int, string> stayHeroList = building.StayHero;
						
			
			// A building has room when it holds fewer StayHero entries than OpenList slots. The
			// lowest position with room wins; if no building has room, buildingPos keeps its
			// previous value, which is 0 on the first click.
			if(stayHeroList.Count < openList.Count){
				buildingPos = building.Position;
				break;
			}
		}
		
		Vector3 pos = cityController.buildingTable[buildingPos].gameObject.transform.position;
				
		Vector3 targetPos = cityController.transform.parent.InverseTransformPoint(pos);
						
		// Only x follows the building, converted into the parent's local space; y is fixed at half
		// of cameraSizeY and z at 0.
		cityController.cameraTrans.localPosition = new Vector3(targetPos.x , cityController.cameraSizeY / 2.0f , 0.0f) ;
		
		UIManager.Instance.popAllUI();
		GameObject controller  = UINode.create("Home" , "UIHeroGoHome" , UIManager.Instance.uiMainAttach) ;
		LuaUtil.initGameObject(controller , UIManager.Instance.uiMainAttach , "UIHeroGoHome") ;
		
		UIHeroGoHomeController controllerClass = controller.GetComponent<UIHeroGoHomeController>();
		controllerClass.init(ctrl.HeroData);
		
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "UIHeroHomeObj", controller) ;
		
	}
}
