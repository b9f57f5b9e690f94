/*
 * Claims a seven-day sign-in reward and merges the reply into the cached player data. onClick
 * posts the request and at once disables the button and swaps its labels, before any reply
 * arrives. The handler keeps the prior player level and applies the city, bag, award and item
 * lists. It sends one statistics event per awarded hero, refreshes the main UI and shows a
 * level-up when the award raised the level.
 */
using UnityEngine;
using FennoDex.Delegate;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.UI;
using com.model.bean.game.spec;
using com.model.bean.game;
using FennoDex.Application;
using System.Collections.Generic;
using FennoDex.Network.Http;

public class GainSevenDaySingInDelegate : UIDelegate
{
		public void onClick (GameObject obj)
		{
				GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
				HomeController homeController = homeRoot.GetComponent ("HomeController") as HomeController;
				HttpRequest req = HttpRequest.createInstance (typeof(MEveryDaySignInOperation));
				req.HandleMessage = new RequestCallback (handleMessage);
				MEveryDaySignInOperation operation = req.RequestData as MEveryDaySignInOperation;
				operation.OpType = MEveryDaySignInOperationConstants.SEVENDAY_SIGNIN;
				operation.CityId = homeController.data.Id_I;
				// The day is the parent object's name taken as is, with no offset; for example, a
				// parent named 4 requests day 4.
				operation.SignInDay =int.Parse(obj.transform.parent.name);
				HttpTransport.Instance.post (req);
				// The claimed look is set before the reply arrives, and the disabled button stops
				// further taps on the same day.
				obj.GetComponent<UIButton>().isEnabled=false;
				obj.transform.FindChild("Label1").gameObject.SetActive(false);
				obj.transform.FindChild("Label2").gameObject.SetActive(true);
				UIManager.waiting.show ();
		}
		
		private void handleMessage (IRequest req)
		{
				MEveryDaySignInOperation operation = MessageUtil.getResponseData (req) as MEveryDaySignInOperation;
				DPlayerProfile dPlayerProfile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
				// Captured before merging, so the later comparison sees the level from before the
				// award.
				int lastLevel=dPlayerProfile.Level;
				K0Util.instance.updatePlayerData (operation.CityProfile);
				K0Util.instance.updatePlayerData (operation.Award.BagProfile);
				K0Util.instance.updatePlayerData (operation.Award.PlayerProfile);
				K0Util.instance.updatePlayerDataList ("HeroBagList", operation.Award.BagHeroList);
				K0Util.instance.updatePlayerDataList ("HeroChipList", operation.Award.HeroChipList);
				K0Util.instance.updatePlayerDataList ("EquipList", operation.Award.EquipList);
				K0Util.instance.updatePlayerDataList ("EquipChipList", operation.Award.EquipChipList);
				K0Util.instance.updatePlayerDataList ("GemList", operation.Award.GemList);
				K0Util.instance.updatePlayerDataList ("MedicaList", operation.Award.MedicaList);
				K0Util.instance.updatePlayerDataList ("PropList", operation.Award.PropList);
				
				// Each awarded hero is looked up in the hero spec by RefId, so the statistics
				// event carries its spec id and its quality as text.
				if(operation.Award.BagHeroList!=null)
				{
								foreach(DHero hero in operation.Award.BagHeroList)
								{
									IHero ihero= FennoDexApplication.getSpecItem<IHero>(hero.RefId);
									Dictionary<string, object> dData=new Dictionary<string, object>();
									dData.Add("heroId", ihero.Id);
									dData.Add("hero_quality", ihero.Quality.ToString());
									K0.Native.GameDataStatistics.onEvent(K0.Native.GameDataStatistics.EVENTID_GAIN_HERO,dData);
								}
				}
				
				K0Util.instance.checkMessageExtension(operation);
				UIMainController.Instance.SetGoldAndDiamondAndFriend ();
				UIMainController.Instance.updateRes ();
				if(operation.Award.PlayerProfile.Level>lastLevel)
				{
				
					UIMainController.Instance.setUIKingdomLevelUp(lastLevel);
				};
				UIManager.waiting.hide ();
		}
}
