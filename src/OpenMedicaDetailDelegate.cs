/*
 * Handles a click on a potion slot held by a UIBackItemController and picks an action from the
 * scene and the slot's name. In a Home scene it opens the potion detail popup with the item's
 * spec. With a null slot name it may send a use-potion request over HTTP, and handleHttpMessage
 * applies the reply to player data. For the slots yaoshui1 and yaoshui2 it stores the item as the
 * chosen potion and closes the top panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.model.thrift.game;

public class OpenMedicaDetailDelegate : UIDelegate
{
		/// <summary>
		/// Expected to carry the UIBackItemController; handleHttpMessage reads it again to remove a
		/// used-up potion.
		/// </summary>
		public GameObject uiRoot;

		public OpenMedicaDetailDelegate() : base()
		{
		}

		public void onClick(GameObject obj) 
		{
				UIBackItemController uiRootCtrl = uiRoot.GetComponent<UIBackItemController> ();

				// Empty slots do nothing in any scene.
				if (uiRootCtrl.ItemData == null) {
						return;
				}

				string currentScene = FennoDexApplication.Instance.Variables ["current_scene"] as string;
				// Contains, not equality, so any scene name holding "Home" takes this branch.
				if (currentScene.Contains ("Home")) {//非穿上战斗面板
						GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
						ge.Param.Add("uiName", "UIBackpackDetail-medica");
						ge.Param.Add("bundleName","Global");

						var medica = uiRootCtrl.ItemData as DMedica;
					
						var medicaSpec = FennoDex.Application.FennoDexApplication.getSpecItem<com.model.bean.game.spec.IMedica>(medica.RefId);

						var param = new Dictionary<string,object> ();
						param.Add("spec",medicaSpec);
						param.Add("reason","bag");
						ge.Param.Add("param", param);

						EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
				} else if(uiRootCtrl.name == null) {
					
						//使用药剂
						var medica = uiRootCtrl.ItemData as DMedica;

						var medicaSpec = FennoDex.Application.FennoDexApplication.getSpecItem<com.model.bean.game.spec.IMedica>(medica.RefId);
						// Only potions whose spec type is 7 are used straight away; other types
						// return without a request.
						if (medicaSpec.Type == 7) {//直接使用

								var bag = FennoDexApplication.Instance.Variables ["DBag"] as DBag;

								var httpReq = HttpRequest.createInstance(typeof(com.message.thrift.city.MMedicaOperation));
								// The reply is handled in handleHttpMessage; the waiting indicator
								// shown after post stays up until that handler hides it.
								httpReq.HandleMessage = handleHttpMessage;

								var mReq = httpReq.RequestData as com.message.thrift.city.MMedicaOperation;
								mReq.OpType = com.message.thrift.city.MMedicaOperationConstants.USE_MEDICA;
								mReq.MedicaId = medica.Id_I;
								mReq.BagId = bag.Id_I;

								HttpTransport.Instance.post(httpReq);
								UIManager.waiting.show ();
						}else {
								return;
						}

				}else if (uiRootCtrl.name.Equals ("yaoshui1")) {//药水选择1
						// The chosen item goes into the shared Variables under medica1 or medica2,
						// then one panel is popped.
						LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "medica1", uiRootCtrl.ItemData);
						UIManager.Instance.popUI (1, false);
				} else if (uiRootCtrl.name.Equals ("yaoshui2")) {//药水选择2
						LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "medica2", uiRootCtrl.ItemData);
						UIManager.Instance.popUI (1, false);
				}
		}

		private void handleHttpMessage(FennoDex.Network.Http.Request.IRequest req) {

				// Applies the reply in order: player data first, then the potion list, where a
				// returned ResMedica updates the entry and a null one removes the used potion,
				// read again from the uiRoot slot.
				var mRespond = MessageUtil.getResponseData (req) as com.message.thrift.city.MMedicaOperation;
			
				K0Util.instance.updatePlayerData (mRespond.ResPlayer);

				if (mRespond.ResMedica != null) {
						K0Util.instance.updatePlayerData ("MedicaList", mRespond.ResMedica);
				} else {
						K0Util.instance.removePlayerData ("MedicaList",uiRoot.GetComponent<UIBackItemController> ().ItemData);
				}

				// Hidden before extension handling, matching the show call made when the request
				// was posted.
				UIManager.waiting.hide ();

				K0Util.instance.checkMessageExtension (mRespond);
		}
}
