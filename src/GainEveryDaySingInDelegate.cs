/*
 * Claims one daily sign-in reward on click and merges the reply into the cached player data. The
 * requested day is derived from the item controller's object name. The handler records the player
 * level before merging city, player, bag and award data. It then updates the item's state and
 * detail panel, refreshes the main UI, and shows a kingdom level-up when the award raised the
 * level.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Delegate;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.UI;
using com.model.bean.game.spec;
using com.model.bean.game;
using FennoDex.Network.Http;

public class GainEveryDaySingInDelegate : UIDelegate
{
		public UIEveryDaySignInItemController ctrl;
		public void onClick (GameObject obj)
		{
			GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
			HomeController homeController = homeRoot.GetComponent ("HomeController") as HomeController;
			HttpRequest req = HttpRequest.createInstance (typeof(MEveryDaySignInOperation));
			req.HandleMessage = new RequestCallback (handleMessage);
			MEveryDaySignInOperation operation = req.RequestData as MEveryDaySignInOperation;
			operation.OpType = MEveryDaySignInOperationConstants.EVERYDAY_SIGNIN;
			operation.CityId = homeController.data.Id_I;
			// The item name is a zero-based index, so the object named 2 requests day 3; a
			// non-numeric name makes int.Parse throw.
			operation.SignInDay = int.Parse (ctrl.name) + 1;
			HttpTransport.Instance.post (req);
			UIManager.waiting.show ();
		}
		
		private void handleMessage (IRequest req)
		{
				MEveryDaySignInOperation operation = MessageUtil.getResponseData (req) as MEveryDaySignInOperation;
				
				DPlayerProfile dPlayerProfile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
				// Read before any update so that the comparison after merging can detect a level
				// gained from this reward.
				int lastLevel=dPlayerProfile.Level;
				K0Util.instance.updatePlayerData (operation.CityProfile);
				K0Util.instance.updatePlayerData (operation.PlayerProfile);
				K0Util.instance.updatePlayerData (operation.Award.BagProfile);
				K0Util.instance.updatePlayerData (operation.Award.PlayerProfile);
				
				
				K0Util.instance.updatePlayerDataList ("HeroBagList",operation.Award.BagHeroList);
				K0Util.instance.updatePlayerDataList ("HeroChipList",operation.Award.HeroChipList);
				K0Util.instance.updatePlayerDataList ("EquipList",operation.Award.EquipList);
				K0Util.instance.updatePlayerDataList ("EquipChipList",operation.Award.EquipChipList);
				K0Util.instance.updatePlayerDataList ("GemList",operation.Award.GemList);
				K0Util.instance.updatePlayerDataList ("MedicaList",operation.Award.MedicaList);
				K0Util.instance.updatePlayerDataList ("PropList",operation.Award.PropList);
				K0Util.instance.checkMessageExtension(operation);
				// The same name indexes SignInList directly as a zero-based index, without the +1
				// sent in the request.
				ctrl.changeState (operation.PlayerProfile.SignInList [int.Parse (ctrl.name)], operation.PlayerProfile);
				ctrl.uirootctrl.DetailInfo ();
				UIMainController.Instance.SetGoldAndDiamondAndFriend ();
				UIMainController.Instance.updateRes ();
				if(operation.Award.PlayerProfile.Level>lastLevel)
				{
				
					UIMainController.Instance.setUIKingdomLevelUp(lastLevel);
				};
				UIManager.waiting.hide ();
		}
}
