/*
 * Posts a SOUL_BOX hotel request for the player's own city, with a fixed SoulBoxSelectHero string.
 * No waiting indicator is shown for this request.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;

public class SoulBoxDelegate : UIDelegate {
	public GameObject uiRoot = null;
	private string rootName = null;
	
	public void onClick(GameObject obj) {
		HttpRequest request = HttpRequest.createInstance(typeof(MHotelOperation));
		request.HandleMessage = handleMessage;
		MHotelOperation hotelOperation = request.RequestData as MHotelOperation;
		hotelOperation.OpType = MHotelOperationConstants.SOUL_BOX;
		
		hotelOperation.CityId = (HomeController.getCity(false)).Id_I;
		
		hotelOperation.SoulBoxSelectHero = "hero-6";
		HttpTransport.Instance.post(request);
	}
	
	private void handleMessage(IRequest req) {
		MHotelOperation hotelOperation = MessageUtil.getResponseData(req) as MHotelOperation;
		GameObject root = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
	}
}
