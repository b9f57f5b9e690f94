/*
 * Expels the hero shown in the hero-info panel through a server request and applies the reply.
 * onClick stops with an error when the panel says the hero cannot leave. Otherwise it fills the
 * request with the city and the hero, and for a hero with a home building it adds that building's
 * position. The position is kept in pos so handleHttpMessage can find the building controller,
 * refresh its data and drop the hero as straggler. The handler then moves the hero from HeroList
 * to HeroBagList, refreshes the dungeon list and closes the top UI.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.UI;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Network.Http;

public class ExpelDelegate:UIDelegate
{
		public GameObject rooCtrl;
		/// <summary>
		/// Building position saved when the request is made and used by the reply handler as the
		/// key into homeController.buildingTable.
		/// </summary>
		private int pos;
		private DBuilding buildingData;
		private int heroBedId;
		private UIHeroInfoController ctrl;

		public void onClick (GameObject obj)
		{
				ctrl = rooCtrl.GetComponent<UIHeroInfoController> ();
				if (!ctrl.canLeave) {
					
						UIManager.Instance.popErrorDlg ("error.client.dungeonHero is fight");
						return;
				}
				HttpRequest req = HttpRequest.createInstance (typeof(MHeroOperation));
				req.HandleMessage = new RequestCallback (handleHttpMessage);
				MHeroOperation operation = req.RequestData as MHeroOperation;
				operation.OpType = MHeroOperationConstants.EXPEL;
				List<DBuilding> buildingList = FennoDexApplication.Instance.Variables ["BuildingList"] as List<DBuilding>;
				if (!ctrl.HeroData.HomeId.Equals (string.Empty)) {
						buildingData = LuaUtil.getValueWithIdFromList (buildingList, "Id_I", ctrl.HeroData.HomeId) as DBuilding;
						Dictionary<int,string> stayHeroIdList = buildingData.StayHero;
						string raw;
						// Finds the 1-based index in OpenList of the bed whose StayHero entry is
						// this hero; for example, OpenList [3, 5, 7] with StayHero {5: hero} gives
						// heroBedId 2.
						for (int i = 0; i < buildingData.OpenList.Count; i++) {
								int bedId = buildingData.OpenList [i];
								if (stayHeroIdList.TryGetValue (bedId, out raw)) {
										if (stayHeroIdList [bedId] == ctrl.HeroData.Id_I) {
												heroBedId = i + 1;
												break;
										}
								}
						}
						pos = buildingData.Position;
						operation.Pos = pos;
						operation.IsHome = true;
				} else {
						operation.IsHome = false;
				}
				DCity dCity = FennoDexApplication.Instance.Variables ["DCity"] as DCity;
				operation.CityId = dCity.Id_I;
				operation.OpType = MHeroOperationConstants.EXPEL;
				operation.ResHero = ctrl.HeroData;
				
				HttpTransport.Instance.post (req);
				UIManager.waiting.show ();
		}
	
		private void handleHttpMessage (IRequest req)
		{
				MHeroOperation operation = MessageUtil.getResponseData (req) as MHeroOperation;
				DBuilding b = operation.ResBuilding;
				DCity c = operation.ResCity;
			 // Building, city, hero and dungeon updates run only when the reply carries a
			 // building; closing the UI and hiding the waiting indicator run in every case.
			 if (b != null){
			K0Util.instance.updatePlayerData ("BuildingList", b);
            GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
			
			HomeController homeController = homeRoot.GetComponent("HomeController") as HomeController;
			DCity d = K0Util.instance.updatePlayerData(c) as DCity;
			BuildingController buildingController = homeController.buildingTable [pos];
			// A building has one straggler, always under key 1, so it is removed when it is this hero.
			if(buildingController.stragglerTable.ContainsValue(operation.ResHero.Id_I))
			{
				
				buildingController.stragglerTable.Remove(1);
				buildingController.removeStraggler(1);
			}
             buildingController.setData(b);
			 // An open building-info panel registered in Variables is pointed at the returned
			 // building data, so it no longer holds the earlier instance.
			 if(FennoDexApplication.Instance.Variables.ContainsKey("current_buidingInfoCtrl"))
			 {
				 UIBuildingInfoController ctrl = FennoDexApplication.Instance.Variables["current_buidingInfoCtrl"] as UIBuildingInfoController;
				 ctrl.buildingData = b;
			}
			
			homeController.setData(d);
			K0Util.instance.removePlayerData("HeroList",operation.ResHero);
			K0Util.instance.updatePlayerData ("HeroBagList",operation.ResHero);
			K0Util.instance.updatePlayerData ("DungeonList",operation.ReDungeon);
			 }
			K0Util.instance.checkMessageExtension(operation);
			UIManager.Instance.popUI (1, false);
			UIManager.waiting.hide ();
				
				
		}
}
