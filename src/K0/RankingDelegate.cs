/*
 * Requests the kingdom ranking with an MKingdomOperation of type SORT. On reply, it stores
 * ResKingdomList under "KingdomList" in shared player data, runs the broadcast check and hides the
 * waiting overlay that the click showed.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Util;
using FennoDex.UI;
using UnityEngine;
using com.message.thrift.city;
using com.model.thrift.game;


using K0.Native;
namespace  K0
{


	public class RankingDelegate : UIDelegate
	{


		public void onClick (GameObject obj)
		{
		

			HttpRequest httpRequest = HttpRequest.createInstance (typeof (MKingdomOperation));
			httpRequest.HandleMessage = new RequestCallback (handleHttpMessage);
			MKingdomOperation operation = httpRequest.RequestData as MKingdomOperation;
			operation.OpType = MKingdomOperationConstants.SORT;
		
			HttpTransport.Instance.post (httpRequest);
			UIManager.waiting.show();

		}

	

		private void handleHttpMessage(IRequest req)
		{
			MKingdomOperation resp = MessageUtil.getResponseData (req) as MKingdomOperation;
		
			K0Util.instance.updatePlayerDataList("KingdomList",resp.ResKingdomList); 
		
			//检查全局广播
			K0Util.instance.checkMessageExtension(resp);
			UIManager.waiting.hide();
		}
	






	}
}
