/*
 * Sends an equipment star-up request on click and applies the server reply to the cached player
 * data. onClick keeps the controller in ctrl, posts the request, shows the waiting indicator and
 * disables the upgrade button. handleHttpMessage later merges the returned gems, props, profile,
 * hero or equip and city, plays the stone effect and sound, and sets isBegin. Update then
 * accumulates frame time for four seconds before calling confirmEquipStarUp and resetting the
 * timer.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.UI;
using com.model.bean.game.spec;
using com.model.bean.game;
using K0;
using FennoDex.Network.Http;

public class EquipStarUpDelegate:UIDelegate
{
		public GameObject uiRoot;
		private UIEquipStarUpController ctrl;
		/// <summary>
		/// Set by the response handler; while it is true, Update adds up timer and fires the
		/// confirmation once timer passes 4 seconds.
		/// </summary>
		private bool isBegin = false;
		private float timer = 0f;
		
		public void onClick (GameObject obj)
		{
				// Stored in a field because handleHttpMessage reads the controller's gem and prop
				// lists and effects when the reply arrives.
				ctrl = uiRoot.GetComponent<UIEquipStarUpController> ();
				DCity dCity = FennoDexApplication.Instance.Variables ["DCity"] as DCity;
				DBag dBag = FennoDexApplication.Instance.Variables ["DBag"] as DBag;
				HttpRequest req = HttpRequest.createInstance (typeof(MEquipOperation));
				req.HandleMessage = new RequestCallback (handleHttpMessage);
				MEquipOperation operation = req.RequestData as MEquipOperation;
				operation.OpType = MEquipOperationConstants.EQUIP_STAR_UP;
				operation.ResEquip = ctrl.equipData;
				operation.CityId = dCity.Id_I;
				operation.BagId = dBag.Id_I;
				operation.HeroId = ctrl.equipData.HeroId;
				
				HttpTransport.Instance.post (req);
				UIManager.waiting.show ();
				ctrl.canUp.GetComponent<UIButton> ().isEnabled = false;
		}
		
		private void handleHttpMessage (IRequest req)
		{
				MEquipOperation operation = MessageUtil.getResponseData (req) as MEquipOperation;
                if (operation.ResGemList != null)
                {
                    K0Util.instance.updatePlayerDataList("GemList", operation.ResGemList);
					
					// After the returned gems are merged, any gem the controller held that is
					// absent from the reply is removed from GemList; for example, held [a, b] with
					// reply [b] removes a.
					for(int c=0;c< ctrl.gemList.Count;c++)
					{
						if(!operation.ResGemList.Contains(ctrl.gemList[c]))
						{
						
							K0Util.instance.removePlayerData("GemList", ctrl.gemList[c]);
						}
					}
                    
                }
                if (operation.ResPropList != null)
                {
                    K0Util.instance.updatePlayerDataList("PropList", operation.ResPropList);
					
					for(int c =0 ;c< ctrl.propList.Count;c++)
					{
					
						if(!operation.ResPropList.Contains(ctrl.propList[c]))
						{
						
							K0Util.instance.removePlayerData("PropList", ctrl.propList[c]);
						}
					}
					
                    
                }
				if(operation.ResPlayerProfile != null)
				{
						K0Util.instance.updatePlayerData(operation.ResPlayerProfile);
						UIManager.Instance.uiMainAttach.FindChild ("MainUI").GetComponent<UIMainController>().updateRes();
				}
				if(operation.ResHero != null)
				{
						K0Util.instance.updatePlayerData ("HeroList",operation.ResHero);
				}
				// Equipment is written back to EquipList only when no hero came back; when a hero
				// is returned, HeroList is updated instead.
				if(operation.ResHero == null)
				{
						
					
						K0Util.instance.updatePlayerData ("EquipList",operation.ResEquip);
				}
				
				K0Util.instance.updatePlayerData (operation.ResCity);
				
				UIMainController.Instance.SetGoldAndDiamondAndFriend ();
				K0Util.instance.checkMessageExtension(operation);
				UIManager.waiting.hide ();
				isBegin = true;
				ctrl.playStoneEffect ();
				GameObject roomRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
				HomeController homeController = roomRoot.GetComponent("HomeController") as HomeController;
				AudioManager.instance.playSound ("weapUp-1", this.gameObject, false);
		}
		
		private void Update ()
		{
				if (isBegin) {
						timer += Time.deltaTime;
						if (timer > 4f) {
							ctrl.confirmEquipStarUp ();
							
							isBegin = false;
							timer = 0f;
						}
				}
		}
}
