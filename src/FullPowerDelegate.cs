/*
 * Buys power or gold, chosen by the clicked object's name. onClick checks resource slot 1 of the
 * player profile against a fixed cost and checks the VIP remaining-purchase counter. It then pops
 * either an error or a confirmation whose callback posts the matching profile operation. Both
 * requests share one handler, which merges the returned profile and VIP data and refreshes the
 * main UI.
 */
using UnityEngine;
using FennoDex.Delegate;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.UI;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Network.Http;

public class FullPowerDelegate : UIDelegate
{
		/// <summary>
		/// Kept in a field because buyPower and buyGold run later from the confirmation callback
		/// and need the player id.
		/// </summary>
		DPlayerProfile dPlayer;
		public void onClick (GameObject obj)
		{
				dPlayer = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
				DVip vip = FennoDexApplication.Instance.Variables ["DVip"] as DVip;
				IVip vipSpec = FennoDexApplication.getSpecItem<IVip> (vip.VipLevel.ToString ());
				if (obj.name.Equals ("power+")) {
						// Power needs at least 50 in resource slot 1 and a positive PowerBuyTimes;
						// for example, a value of 30 gives the not-enough error even with
						// purchases left.
						if (dPlayer.CurRes [1] < 50L) {
								UIManager.Instance.popErrorDlg ("ui.confirmDlg.error.diamond is not enough");
						} else if (vip.PowerBuyTimes > 0) {
								UIManager.Instance.popConfirmDlg ("ui.confirmDlg.confirm.are you sure to buy power", new PopConfirmDlgAction.callBack(buyPower), null, "CommonConfirm-2");
						} else {
								UIManager.Instance.popErrorDlg ("ui.condirmDlg.error.buy power times is not enough");
						}
				} else if (obj.name.Equals ("gold+")) {
						if (dPlayer.CurRes [1] < 10L) {
								UIManager.Instance.popErrorDlg ("ui.confirmDlg.error.diamond is not enough");
						} else if (vip.GoldBuyTimes > 0) {
								
								// The gold dialog receives the remaining GoldBuyTimes and the VIP
								// spec's GoldBuyTimes as arguments; gold needs at least 10 in slot
								// 1.
								UIManager.Instance.popConfirmDlg ("ui.confirmDlg.confirm.are you sure to buy gold", new object[]{vip.GoldBuyTimes,vipSpec.GoldBuyTimes}, new PopConfirmDlgAction.callBack(buyGold), null, "CommonConfirm-2");
						} else {
								UIManager.Instance.popErrorDlg ("ui.buygold.notime");
						}
				}
		}
		
		private void buyPower ()
		{
				
				HttpRequest req = HttpRequest.createInstance (typeof(MPlayerProfileOperation));
				req.HandleMessage = new RequestCallback (handleHttpMessage);
				MPlayerProfileOperation operation = req.RequestData as MPlayerProfileOperation;
				operation.OpType = MPlayerProfileOperationConstants.FULL_POWER;
				operation.PlayerId = dPlayer.Id_I;
				HttpTransport.Instance.post (req);
				UIManager.waiting.show ();
		}
		
		private void buyGold ()
		{
				
				HttpRequest req = HttpRequest.createInstance (typeof(MPlayerProfileOperation));
				req.HandleMessage = new RequestCallback (handleHttpMessage);
				MPlayerProfileOperation operation = req.RequestData as MPlayerProfileOperation;
				operation.OpType = MPlayerProfileOperationConstants.GIVE_MONEY;
				operation.PlayerId = dPlayer.Id_I;
				HttpTransport.Instance.post (req);
				UIManager.waiting.show ();
		}
	
		private void handleHttpMessage (IRequest req)
		{
				MPlayerProfileOperation operation = MessageUtil.getResponseData (req) as MPlayerProfileOperation;
				K0Util.instance.updatePlayerData (operation.PlayerProfile);
				K0Util.instance.updatePlayerData (operation.VipData);
				UIMainController controller = UIMainController.Instance;
				// The main controller's profile reference is replaced before updateRes, so the
				// refresh reads the returned values.
				controller.playerProfileData = operation.PlayerProfile;
				controller.updateRes ();
				K0Util.instance.checkMessageExtension(operation);
				UIManager.waiting.hide ();
		}
}
