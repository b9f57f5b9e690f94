/*
 * Steps the building info panel down to the building one position lower on each click. posMark
 * takes the shown building's position on the first click and drops by one per step. When posMark
 * is below 1, the click does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;

public class LeftBuildingInfoDelegate : UIDelegate {
	public GameObject rootCtrl;
	// buildingTopLeft reference
	private UIBuildingInfoController ctrl;
	private UIBuildingInfoController newctrl;
	private DBuilding data;
	
	public LeftBuildingInfoDelegate() {}
	
	public void onClick(GameObject obj){
		if(ctrl == null){
			ctrl = rootCtrl.GetComponent<UIBuildingInfoController>();
		}
		BuildingController bc = ctrl.transData as BuildingController;
		if(!ctrl.mark){
			ctrl.posMark = bc.data.Position;
			ctrl.mark = true;
		}
		bool isFriendHome = (bool)(FennoDexApplication.Instance.Variables ["isFriendHome"]);
		List<DBuilding> bcs = HomeController.getBuildingList(isFriendHome);
		int index = ctrl.posMark;
		var l = index.ToString();
		if (index <1) {
			l = string.Empty;
		} else {
			DBuilding data=null;
			
			foreach(DBuilding bd in bcs){
				// The search uses the panel's current building position, so from position 3 it
				// shows position 2; if no building matches, buildingInfo receives null.
				if(bd.Position == (ctrl.buildingData.Position - 1)){
					data = bd;
					break;
				}
			}
			ctrl.posMark = ctrl.posMark - 1;
			ctrl.buildingInfo(data);
		}
	}
}
