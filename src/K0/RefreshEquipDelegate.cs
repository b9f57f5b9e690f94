/*
 * Pays to refresh the items of one shop. Start caches the city and the main UI controller, which
 * the click and the reply both use, so Start must run before any click. onClick compares CurRes[1]
 * with the price shown in refreshPrice. It either posts an MShopOperation of type REFRESH_EQUIP
 * for shopCtrl.type or raises "Game.BuyField". The reply applies any returned shop, profile and
 * VIP data, marks the shop as refreshed and rebuilds the list that matches the shop type.
 */
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.thrift.game;
using UnityEngine;

using K0.Native;
namespace K0{
public class RefreshEquipDelegate : UIDelegate {


	private DCity city;
	private UIMainController mainCtrl;

	public UIShopController shopCtrl;
	
	// Use this for initialization
	void Start () {

		city = FennoDexApplication.Instance.Variables ["DCity"] as DCity;
		mainCtrl = UIMainController.Instance;
		
	}
	
	public void onClick(GameObject obj) {
		
		DPlayerProfile user = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		// The price is parsed from the label text with int.Parse, so the label must hold a plain
		// integer. Example: CurRes[1] = 100 with the text "100" gives 0, which passes, and the
		// request is sent.
		if (user.CurRes [1] - int.Parse(shopCtrl.refreshPrice.text) >= 0) {
			HttpRequest RQ = HttpRequest.createInstance (typeof(MShopOperation));
			RQ.HandleMessage = new RequestCallback (handleMessage);
			MShopOperation operation = RQ.RequestData as MShopOperation;
			operation.OpType = MShopOperationConstants.REFRESH_EQUIP;
			operation.CityId = city.Id_I;
			operation.ShopType = shopCtrl.type;
			HttpTransport.Instance.post (RQ);
			UIManager.waiting.show ();
		} else {
			GameEvent fieldEvet = LuaUtil.createGameEvent ("Game.BuyField");
			EventManager.Instance.pushEventAndExcute (fieldEvet,shopCtrl.gameObject);
		}
		
	}
	
	private void handleMessage(IRequest req)
	{
		var resp = MessageUtil.getResponseData (req) as MShopOperation;
		
		// This local variable hides the cached field. It only decides whether the main currency
		// display is refreshed.
		DCity city=resp.ResCity;
		if(resp.ResShop!=null){
			K0Util.instance.updatePlayerData (resp.ResShop); 
		}
		if(city!=null){
			mainCtrl.SetGoldAndDiamondAndFriend();
		}
		if(resp.ResPlayerProfile!=null){
			K0Util.instance.updatePlayerData (resp.ResPlayerProfile); 
			mainCtrl.updateRes();
		}
		if(resp.ResVip!=null){
			K0Util.instance.updatePlayerData (resp.ResVip); 
		}
		shopCtrl.fefresh = true;
		// The checks run in this order and the first substring match wins, so a type containing
		// both "normal" and "pvp" builds the normal list. A type matching none rebuilds no list.
		if (shopCtrl.type.Contains ("normal")) {
			shopCtrl.initShopList ();
		} else if (shopCtrl.type.Contains ("pvp")) {
			shopCtrl.initPvpShopList ();
		} else if (shopCtrl.type.Contains ("guild")) {
			shopCtrl.initGuildShopList ();
		} else if (shopCtrl.type.Contains ("kingdom")) {
			shopCtrl.initKingdomShopList ();
		} else if (shopCtrl.type.Contains ("activity")) {
			shopCtrl.initActivityShopList ();
		}else if (shopCtrl.type.Contains ("heroSoul")) {
			shopCtrl.initHeroSoulShopList ();
		}
		
		K0Util.instance.checkMessageExtension(resp);
		UIManager.waiting.hide ();
	}
}
}
