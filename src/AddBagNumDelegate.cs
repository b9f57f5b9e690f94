/*
 * Posts an ADD_BAG_NUM request for the "ibag-equip" bag, using the bag read from the shared "DBag"
 * variable at click time. The reply merges the bag and the player profile into player data, and it
 * refreshes the main UI resources only when the profile came back.
 */
using UnityEngine;

/// <summary>
/// Add bag number delegate.
/// </summary>
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Network.Http.Request;
using FennoDex;
using com.message.thrift.city;
using FennoDex.UI;
using FennoDex.Network.Http;
using com.model.thrift.game;
using FennoDex.Util;

public class AddBagNumDelegate : UIDelegate {

	/// <summary>
	/// Assigned in onClick before addEquipBagNum reads its Id_I, so addEquipBagNum depends on that
	/// order.
	/// </summary>
	DBag bagProfile;
	public void onClick(GameObject obj)
	{    
		bagProfile = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		addEquipBagNum();
	}
	
	private void addEquipBagNum(){
		var httpQuiz = HttpRequest.createInstance(typeof(MBagOperation));
		httpQuiz.HandleMessage = this.handleHttpMessage;
		var request = httpQuiz.RequestData as MBagOperation; 
		request.OpType = MBagOperationConstants.ADD_BAG_NUM;
		request.BagId=bagProfile.Id_I;
		request.BagRefId="ibag-equip";
		HttpTransport.Instance.post(httpQuiz);
		UIManager.waiting.show ();
	}
	
	private void handleHttpMessage(IRequest req){
		var response = MessageUtil.getResponseData (req) as MBagOperation;
		if(response.ResBag!=null)
		{
			K0Util.instance.updatePlayerData(response.ResBag);  
		}
		if(response.PlayerProfile!=null)
		{
			K0Util.instance.updatePlayerData(response.PlayerProfile);    
			UIMainController.Instance.updateRes();
		}
		UIManager.waiting.hide ();    
	}
}
